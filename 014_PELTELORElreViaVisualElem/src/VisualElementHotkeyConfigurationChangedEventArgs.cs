/*
 * Event data describing one changed hotkey setting of a visualization element. The constructor
 * uses the ChangedValue kind to choose which single field receives objValue. Every other setting
 * keeps its default, so consumers should read only the property that matches ChangedValue. The
 * derived class also converts an element's access-right entries into hotkey access-right objects,
 * leaving the collection null when none result.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualElem
{
    [_3S.ElreVia.Core.Components.ReleasedClass]
    public class VisualElementHotkeyConfigurationChangedEventArgs : EventArgs
    {
        private string _stKeyName = null;
        private bool _bAlt = false;
        private bool _bControl = false;
        private bool _bShift = false;
        private HotkeyRaiseEvents _events;
        private VisualElementHotkeyConfigurationChangedValue _changedValue;
        private int _iElementId;

        public VisualElementHotkeyConfigurationChangedEventArgs(VisualElementHotkeyConfigurationChangedValue changedValue, object objValue, int iElementID)
        {
            // Null is rejected before any field is set, even for ChangedValue kinds that the
            // switch below ignores.
            if (objValue == null)
                throw new ArgumentNullException("objValue");

            _changedValue = changedValue;
            _iElementId = iElementID;

            // Each cast expects the runtime type that fits the kind: a string for Keyname and a
            // boxed bool for the modifiers. A mismatch throws InvalidCastException out of the
            // constructor.
            switch (_changedValue)
            {
                case VisualElementHotkeyConfigurationChangedValue.Keyname:
                    _stKeyName = (string)objValue;
                    break;

                case VisualElementHotkeyConfigurationChangedValue.ModifierAlt:
                    _bAlt = (bool)objValue;
                    break;

                case VisualElementHotkeyConfigurationChangedValue.ModifierControl:
                    _bControl = (bool)objValue;
                    break;

                case VisualElementHotkeyConfigurationChangedValue.ModifierShift:
                    _bShift = (bool)objValue;
                    break;

                case VisualElementHotkeyConfigurationChangedValue.RaisedEvents:
                    // The double cast unboxes the value as int and then converts it, so the number
                    // need not match a defined HotkeyRaiseEvents member.
                    _events = (HotkeyRaiseEvents)(int)objValue;
                    break;

                // Unknown kinds record only the kind and the element id; all value properties stay
                // at their defaults.
                default:
                    break;
            }
        }

        public VisualElementHotkeyConfigurationChangedValue ChangedValue
        {
            get { return _changedValue; }
        }

        public string KeyName
        {
            get { return _stKeyName; }
        }

        public bool Alt
        {
            get { return _bAlt; }
        }

        public bool Control
        {
            get { return _bControl; }
        }

        public bool Shift
        {
            get { return _bShift; }
        }

        public HotkeyRaiseEvents HotkeyEvents
        {
            get { return _events; }
        }

        public int ElementId
        {
            get { return _iElementId; }
        }
    }

    [ReleasedClass]
    public class VisualElementHotkeyConfigurationChangedEventArgsWithAccessRights : VisualElementHotkeyConfigurationChangedEventArgs
    {
        /// <summary>
        /// Stays null when no access-right list was passed, or when none of its entries could be
        /// converted.
        /// </summary>
        private List<IVisuAccessRightInHotkey> _HotkeyAccessRights = null;

        public VisualElementHotkeyConfigurationChangedEventArgsWithAccessRights(VisualElementHotkeyConfigurationChangedValue changedValue, object objValue, int iElementID, ArrayList ElemAccessRights) : base(changedValue, objValue, iElementID)
        {
            if (ElemAccessRights != null)
            {
                FillAccessRights(ElemAccessRights);
            }
        }

        public ICollection<IVisuAccessRightInHotkey> HotkeyAccessRightsFromElement
        {
            get { return _HotkeyAccessRights; }
        }

        private void FillAccessRights(ArrayList ElemAccessRights)
        {
            _HotkeyAccessRights = new List<IVisuAccessRightInHotkey>();
            
            // An item that is not an IVisuAccessRightInfo makes the cast throw, so it ends up in
            // the catch below.
            foreach (Object item in ElemAccessRights)
            {
                try
                {
                    IVisuAccessRightInfo elemAccessElem = (IVisuAccessRightInfo)item;
                    // Each entry is a fresh instance from the component manager, looked up by a
                    // fixed type id, and then filled with the group's id, name and operability.
                    IVisuAccessRightInHotkey newHotkeyAccessEntry = ComponentManager.Singleton.CreateInstance<IVisuAccessRightInHotkey>(new Guid("{AFDE2F51-2A57-4A62-91B1-144A99B167C9}"));
                    newHotkeyAccessEntry.GroupId = elemAccessElem.GroupId;
                    newHotkeyAccessEntry.GroupName = elemAccessElem.GroupName;
                    // Only Operable maps to true; every other access-right value gives false.
                    newHotkeyAccessEntry.IsOperable = elemAccessElem.AccessRight == VisuAccessRightType.Operable ? true : false;

                    _HotkeyAccessRights.Add(newHotkeyAccessEntry);
                }
                catch
                {
                    // Bei einer Exception wird einfach die Zugriffsrechtsgruppe nicht aufgenommen, die anderen werden weiter verarbeitet
                }
            }

            // An empty list is turned back into null, so consumers see the same value for no input
            // and for no usable entries.
            if (_HotkeyAccessRights.Count == 0)
            {
                _HotkeyAccessRights = null;
            }
        }
    }
}
