using System.Drawing;

namespace _3S.ElreVia.VisualObject
{
	/// <summary>
	/// Interface providing all informations about a set of target-colors
	/// </summary>
	/// <remarks>
	/// An object supporting this interface does never support sequences. So calling any methods on an instance of an implementing object queried from a sequence has exactly the same
	/// effect as if calling the method on the object containing the sequence. 
	/// Even querying this interface only acts upon a sequence in that way, that the first element within a sequence is assumed and returned when querying this interface.	
	/// </remarks>
	[ElreVia.Core.Components.ReleasedInterface]
	public interface IVisualTargetColors
	{
		/// <summary>
		/// Access to TargetColor objects
		/// </summary>
		IVisualTargetColor[] TargetColors{get;}

		/// <summary>
		/// List of all predefined colors
		/// </summary>
		Color[] Colors { get; }
	}
}
