/*
 * Loads and saves button settings through one settings serializer created with the "GalraBex" key,
 * one file per button named after its id, e.g. "3.xml". A single shared instance is created on
 * first access to Instance. LoadButtons and CreateButton both fall back to a new button named
 * "Button_{id}" with no plugin when the serializer returns null for that file.
 */
using System.Collections.Generic;
using GalraBexCommon.Interfaces;
using GalraBexCommon.Utilities;

namespace GalraBex.Utilities
{
    public class ButtonManager : IButtonManager
    {
        ISettingSerializer<StreamButton> serializer;

        public static IButtonManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new ButtonManager();
                }
                return instance;
            }
        }

        private ButtonManager()
        {
            serializer = new SettingSerializer<StreamButton>("GalraBex");
        }

        public IEnumerable<IButton> LoadButtons(int count)
        {
            var buttons = new List<StreamButton>(count);
            // Ids start at 1, so a count of 3 reads 1.xml, 2.xml and 3.xml, and a count of 0
            // returns an empty list.
            for (int i = 1; i <= count; i++)
            {
                var button = serializer.LoadSettings($"{i}.xml");
                if (button == null)
                {
                    button = new StreamButton(i, $"Button_{i}")
                    {
                        SelectedPlugin = null //noPlugin
                    };
                }
                buttons.Add(button);
            }
            return buttons;
        }

        private static IButtonManager instance;
        public void SaveButton(IButton button)
        {
            // The cast means only StreamButton instances can be saved; any other IButton
            // implementation throws InvalidCastException here.
            serializer.SaveSettings((StreamButton)button, $"{button.Id}.xml");
        }

        /// <summary>
        /// Performs the same load-or-default step as one pass of the LoadButtons loop, for a single
        /// id.
        /// </summary>
        public IButton CreateButton(int id)
        {
            var button = serializer.LoadSettings($"{id}.xml");
            if (button == null)
            {
                button = new StreamButton(id, $"Button_{id}")
                {
                    SelectedPlugin = null //noPlugin
                };
            }
            return button;
        }
    }
}
