/*
 * Handler signatures raised by CollectionWithEvents around its changes: paired before-and-after
 * delegates for clearing, inserting, removing and setting, plus a validation handler that receives
 * one value.
 */
namespace _3S.ElreVia.Utilities
{
	#region Event delegate protoypes

	public delegate void ClearingEventHandler(CollectionWithEvents sender, object[] values);
	public delegate void ClearedEventHandler(CollectionWithEvents sender, object[] values);

	public delegate void InsertingEventHandler(CollectionWithEvents sender, int nIndex, object value);
	public delegate void InsertedEventHandler(CollectionWithEvents sender, int nIndex, object value);
	public delegate void RemovingEventHandler(CollectionWithEvents sender, int nIndex, object value);
	public delegate void RemovedEventHandler(CollectionWithEvents sender, int nIndex, object value);
	/// <summary>
	/// Setting handlers receive both the replaced value and its replacement at the same index.
	/// </summary>
	public delegate void SettingEventHandler(CollectionWithEvents sender, int nIndex, object oldValue, object newValue);
	public delegate void SetEventHandler(CollectionWithEvents sender, int nIndex, object oldValue, object newValue);
	public delegate void ValidateEventHandler(CollectionWithEvents sender, object value);

	#endregion
}
