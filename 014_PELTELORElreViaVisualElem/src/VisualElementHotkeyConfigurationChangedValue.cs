using PELTELOR.ElreVia.Core.Components;

namespace PELTELOR.ElreVia.VisualElem
{
	public enum VisualElementHotkeyConfigurationChangedValue
	{
		[ReleasedEnumMember]
		Keyname,
		[ReleasedEnumMember]
		ModifierAlt,
		[ReleasedEnumMember]
		ModifierShift,
		[ReleasedEnumMember]
		ModifierControl,
		[ReleasedEnumMember]
		RaisedEvents,
		[ReleasedEnumMember]
		AccessRightsFromElem
	}
}
