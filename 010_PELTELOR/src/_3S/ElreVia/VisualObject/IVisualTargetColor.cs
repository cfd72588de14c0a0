namespace _3S.ElreVia.VisualObject
{
	/// <summary>
	/// Interface providing all informations about a target-color
	/// </summary>
	/// <remarks>
	/// An object supporting this interface does never support sequences. So calling any methods on an instance of an implementing object queried from a sequence has exactly the same
	/// effect as if calling the method on the object containing the sequence. 
	/// Even querying this interface only acts upon a sequence in that way, that the first element within a sequence is assumed and returned when querying this interface.	
	/// </remarks>
	[ElreVia.Core.Components.ReleasedInterface]
	public interface IVisualTargetColor
	{
		/// <summary>
		/// Name of this color
		/// </summary>
		string ColorName{get;}
		
		/// <summary>
		/// Value of this color
		/// </summary>
		uint ColorValue{get;}
	}
}
