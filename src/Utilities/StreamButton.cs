/*
 * Holds one button's settings in a form the data-contract serializer can write and read. Id, Name,
 * ImagePath and SelectedPlugin are persisted, while the runtime action and command are not. The
 * KnownType attribute points the serializer at KnownPluginTypes, so plugin types loaded from the
 * plugin folder can be read back as SelectedPlugin values.
 */
using System;
using System.Runtime.Serialization;
using System.Windows.Input;
using GalraBexCommon.Commands;
using GalraBexCommon.Interfaces;

namespace GalraBex.Utilities
{
    [DataContract(Namespace = "")]
    [KnownType("KnownPluginTypes")]
    public class StreamButton : IButton
    {
        private IASDPlugin _plugin;

        public StreamButton(int id, string name)
        {
            Id = id;
            Name = name;
        }

        public event ButtonPluginChagned PluginChanged;

        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public string Name { get; set; }


        [DataMember]
        public string ImagePath { get; set; }

        [IgnoreDataMember]
        public Action ButtonAction { get; set; }

        [IgnoreDataMember]
        public ICommand ExecuteCommand { get; set; }


        [DataMember]
        public IASDPlugin SelectedPlugin
        {
            get => _plugin;
            set
            {
                // Equal names count as no change. Assigning a different instance with the same
                // Name keeps the old instance and raises no event, while assigning null always
                // stores it and raises PluginChanged, even when the plugin is already null.
                if (_plugin == null 
                    || value == null 
                    || _plugin.Name != value.Name)
                {
                    _plugin = value;
                    PluginChanged?.Invoke();
                }
            }
        }
        /// <summary>
        /// The serializer finds this method by the name given in KnownType and calls it. The list
        /// reflects the plugin folder at the moment of that call.
        /// </summary>
        static private Type[] KnownPluginTypes()
        {
            return PluginManager.GetKnownPluginTypes();
        }
    }
}
