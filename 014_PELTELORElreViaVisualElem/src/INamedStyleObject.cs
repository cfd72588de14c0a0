namespace _3S.ElreVia.VisualElem
{
	/// <summary>
	/// This interface identifies a color
	/// </summary>
	[_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute()]
	public interface INamedStyleObject
	{
		// CanonicalName is the string identifier of this StyleColor 
		string CanonicalName { get;}

		// FallbackValue is the color which will be resolved until the StyleColor is added to the StyleResolver
		object FallbackValue { get;}
	}
}
