/*
 * Declares frame element creators that combine the clipping, scaling, rectangular, bordered, text
 * and animation creator contracts with a read-only list of contained visualization names.
 */
namespace _3S.ElreVia.VisualElem
{
	/// <summary>
	/// Summary description for IFrameCreator.
	/// </summary>
	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IFrameCreator : IVisualElemCreator, IClippingElementCreator, IScalingElementCreator, 
		IRectangularElementCreator, IBorderedElementCreator, ITextElementCreator, IAnimatedElementCreator, IAnimatedTextElementCreator,
		IAnimatedBorderedElementCreator, IAnimatedColoredElementCreator
	{
		string[] ContainedVisualizations
		{
			get;
		} 

		/// <summary>
		/// Replaces the contained names, and the project handle and application GUID come with the
		/// new list.
		/// </summary>
		void SetContainedVisualizations(string[] stsNewVisus, int nProjectHandle, System.Guid gdUsingApplication);
		void SetVisualizationParameter(string stVisuName, string stParameterName, string stValue);

	}

	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface IFrameCreator2 : IFrameCreator
	{
		string SwitchFrameVariable
		{
			get;
			set;
		}
	}

}
