using _3S.ElreVia.Core.Components;

namespace _3S.ElreVia.VisualObject {
	/// <summary>
	/// An enumeration used to indicate the way the user should enter any value into a system supporting such a way (e.g. EV, WebVisu, Target)
	/// </summary>
	[TypeGuid("{BD122C9A-5824-461F-8B56-D89816D314BF}")]
	public enum eDefaultInputSetting {
		/// <summary>
		/// The operation type has not been yet defined by any user.
		/// </summary>
		[ReleasedEnumMember]Undefined = 0,
		/// <summary>
		/// Operation type (input value determination) is by touch screen.
		/// </summary>
		[ReleasedEnumMember]Touchscreen = 1,
		/// <summary>
		/// Operation type (input value determination) is by key board or samilar device.
		/// </summary>
		[ReleasedEnumMember]Keyboard = 8
	}
}
