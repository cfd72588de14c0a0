using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;

namespace ELREVIA.InstallerSupport
{
	/// <summary>
	/// Class holds the list of NetFrameworkAssemblies
	/// </summary>
	public static class NetFrameworkService
	{
		static readonly string FRAMEWORK_LIST = "FrameworkList.xml";

		// Old algorithm to determine framework assemblies: If Assembly is not signed with one of the public key tokens (and was not excluded)
		// then it is not regarded as framework assembly.
		static readonly List<string> FRAMEWORK_PUBLIC_KEY_TOKENS = new List<string>()
		{
			"B77A5C561934E089",			// Framework
			"B03F5F7F11D50A3A",			// Repackaged Framework
			"31BF3856AD364E35"			// Presentation Framework
		};

		// The new behaviour is to use a list of assemblies together with the corresponding public key tokens
		static Dictionary<String, String> _dictAssemblyNameToPublicKeyToken = new Dictionary<string, string>();

		/// <summary>
		/// Static constructor
		/// </summary>
		static NetFrameworkService()
		{
			string frameWorkListFile = string.Empty;
			foreach (var name in typeof(NetFrameworkService).Assembly.GetManifestResourceNames())
			{
				if (name.EndsWith(FRAMEWORK_LIST, StringComparison.InvariantCultureIgnoreCase))
				{
					frameWorkListFile = name;
					break;
				}
			}

			using (Stream stream = typeof(NetFrameworkService).Assembly.GetManifestResourceStream(frameWorkListFile))
			{
				XmlDocument xmlDoc = new XmlDocument();
				xmlDoc.Load(stream);
				var xmlElement = xmlDoc.DocumentElement;
				if (xmlElement != null)
				{
					foreach (var child in xmlElement.ChildNodes)
					{
						var childElement = child as XmlElement;
						if (childElement != null)
						{
							string assemblyName = childElement.GetAttribute("AssemblyName");
							string publicKeyToken = childElement.GetAttribute("PublicKeyToken");
							_dictAssemblyNameToPublicKeyToken[assemblyName] = publicKeyToken;
						}
					}
				}
			}
		}

		#region MEMBERS

		/// <summary>
		/// Check if AssemblyName belongs to NetFramework or not.
		/// </summary>
		/// <param name="assemblyName">The complete name of the dlls.</param>
		/// <returns>True if it's a Net Framework library, False, if it's not.</returns>
		public static bool IsNetFrameworkAssembly(AssemblyName assemblyName)
		{
			if (assemblyName == null)
			{
				throw new ArgumentNullException("assemblyName");
			}

			string strPublicKeyToken = BitConverter.ToString(assemblyName.GetPublicKeyToken() ?? new byte[0]).Replace("-", "");
			if (_dictAssemblyNameToPublicKeyToken.Count > 0)
			{
				string publicKeyString;
				if (_dictAssemblyNameToPublicKeyToken.TryGetValue(assemblyName.Name, out publicKeyString))
				{
					return publicKeyString.Equals(strPublicKeyToken, StringComparison.InvariantCultureIgnoreCase);
				}
				return false;
			}
			else
			{
				return FRAMEWORK_PUBLIC_KEY_TOKENS.Contains(strPublicKeyToken.ToUpper());
			}
		}
		#endregion
	}
}
