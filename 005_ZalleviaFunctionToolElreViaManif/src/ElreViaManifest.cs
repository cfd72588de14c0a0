/*
 * Builds the registration record for a programming tool. The constructor sets the id, a fixed
 * GUID, the business-logic assembly path and a version taken from its own assembly, then fills the
 * inherited Metadata with string entries. List values are joined with semicolons, and descriptions
 * and options are stored as prebuilt text. The help tile and the release notes are serialized to
 * JSON with Newtonsoft. The help tile reads an embedded image, while the release notes come from
 * files beside the assembly and fall back to embedded copies. All of this runs once, inside the
 * constructor.
 */
using Zallevia.Tool.Contract;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace Zallevia.FunctionTool.ElreVia.Manifest
{
	public sealed class ElreViaManifest : FunctionToolManifest
	{
		/// <summary>
		/// Each description is tagged with a language: the entry with an empty lang holds the
		/// English text and the DE entry the German one. The release notes use the same lang/text
		/// layout.
		/// </summary>
		private const string ToolDescription = "{\"descriptions\":[\r\n" +
												"            {\"lang\":\"\",\"text\":\"This is the ELREVIA programming functionality - use this to configure and program ELREVIA-enabled Zallevia devices.\"},\r\n" +
												"            {\"lang\":\"DE\",\"text\":\"Dies ist die ELREVIA Programmierfunktion, die zur Konfiguration und Programmierung von Zallevia Steuerungen verwendet werden kann.\"}\r\n" +
												"        ]}";

		/// <summary>
		/// Stored next to DefaultOptions as the format number of that text, written with the
		/// invariant culture so it is always "2".
		/// </summary>
		private const int DefaultOptionsFormatVersion = 2;
		private const string DefaultOptions =
@"
					{
						options: [{
								name: 'selectedProductCode',
								type: 'string',
                                value: '',
							}, {
								name: 'productCodes',
								type: 'string',
                                value: '',
							}, {
								name: 'dontShowAtStartup',
								type: 'bool'
							}],
						warnings: [],
						groups: [{
									name: 'generalGroup',
									title: '@generalGroupTitle',
									order: 1
								}],
						localization: [{
								language: 'en',
								keys: [
									['@generalGroupTitle', 'General'],
								]
							}, {
								language: 'de',
								keys: [
									['@generalGroupTitle', 'Allgemein'],
								]
							}
						]
					}";

		/// <summary>
		/// Each of these lists is published as one semicolon-joined string, so no entry may contain
		/// ';'. For example, the entries "A" and "B" become "A;B".
		/// </summary>
		public readonly static string[] ElreviaProductCodes = new string[] {
			"{E2C4A91D-1697-48AC-8BAE-96F6F416D44B}",
			"{1E011BBE-5AD1-48A9-890F-C610C137AC2F}",
			"{74AA58C4-CD2C-4020-BD4C-B86D9A9845D4}",
			"{83C1A829-B363-4938-846A-5DF7C2DB3A9F}",
		};

		public readonly static string[] ElreviaProfiles = new string[] {
			"Zallevia Automation Suite V2.1",
			"Zallevia Automation Suite V2.0",
			"Zallevia Automation Suite V1.1",
			"Zallevia Automation Suite V1.0",
		};

		public readonly static string[] ElreviaAltProductCodes = new string[] {
			"{17079DDF-6FDF-4BDD-AAE0-8ECBE7401387}",
			"{5471DE1A-952D-44F9-8AA0-E77FF50DA1C8}",
			"{D2D08221-0DDF-4E27-A2ED-758F2184CECF}",
			"{D2D08221-0DDF-4E27-A2ED-758F2184CECF}",
			"{50647E46-3E2E-4264-867C-840DA9A3A27B}",
			"{7A2989EA-2C6A-4930-9A16-548DD2C6A6B9}",
			"{55621959-B34C-4479-9B35-747EC8D9E330}",
			"{F234C0B6-817A-4DE8-9640-6FCF414B71DF}",
			"{0E57362F-1CB0-41D4-A374-EDAAC603C6F1}",
			"{F0A43A4F-0FC8-4454-B684-A6BD2C3E9BDF}",
			"{1EF0D4E1-327B-4E1A-8D0A-DF1B8AA0EE90}",
			"{42DDF8BF-A8A8-4C59-ADAC-DCAE765FA214}",
			"{D664FB0B-DEBE-4C35-AF83-1C8EB9027C25}",
			"{37DBA53C-EA79-460D-88D0-A0D1BD83F41C}",
			"{456438B6-F7D4-47D9-BEC3-EB138C01E035}",
			"{985F7BD6-C880-4304-AAFD-0EC28AA76465}",
			"{463DAB15-68F6-4F39-9090-9AADC94A7D21}",
			"{3C9C7B49-E666-4392-834A-061FD0B47228}",
			"{D125F071-5838-44EE-A83C-59ED73FB3E5B}",
			"{01D9A443-7984-49A5-9B31-43A7099D96C2}",
			"{0A2889ED-0415-4E35-B44E-4435D99908C8}",
			"{D47D3F48-5A9C-4755-B8E4-2D105663BBC4}",
			"{DD9BC715-E979-461B-9F53-934F571648F2}",
			"{95DA081E-8583-47E8-BC00-2D4B740A2318}",
			"{3DB6600C-65ED-4DB5-90F7-EB4AFE12329C}",
			"{6AEA026E-21E9-4740-9287-3A0A2DF31FED}",
			"{3DB6600C-65ED-4DB5-90F7-EB4AFE12329C}",
			"{6AEA026E-21E9-4740-9287-3A0A2DF31FED}",
		};

		public readonly static string[] ElreviaAltProfiles = new string[] {
			"ELREVIA V3.5 SP20 Patch 5",
			 "ELREVIA V3.5 SP18 Patch 4",
			"ELREVIA V3.5 SP16 Patch 4",
			"ELREVIA V3.5 SP15 Patch 4",
			"ELREVIA V3.5 SP12 Patch 6",
		};

		/// <summary>
		/// Published as-is under the ElreviaMinVersion key.
		/// </summary>
		public const string ElreviaMinVersion = "3.5.12";

		/// <summary>
		/// Gives the shape of the help-tile entry. Newtonsoft writes the property names as JSON
		/// keys, e.g. {"HelpRootFolder":"Help","LangList":[{"Language":"de",...}]}.
		/// </summary>
		private class TileInformation
		{
			public string HelpRootFolder { get; set; }
			public List<LangInfo> LangList { get; } = new List<LangInfo>();

			public class LangInfo
			{
				public string Language { get; set; }
				public string Title { get; set; }
				public string Description { get; set; }
				public string HelpFileName { get; set; }
				public string Image { get; set; }
			}
		}
		/// <summary>
		/// Holds the tile image bytes once GetHelpMetadataString has run; both language entries
		/// encode these same bytes as Base64.
		/// </summary>
		private byte[] _mem;

		private const string MajorCompatibility_V2 = "MajorCompatibility_V2";

		public ElreViaManifest()
		{
			base.Id = "ELREVIA";

			var assembly = typeof(ElreViaManifest).GetTypeInfo().Assembly;
			var assemblyName = new AssemblyName(assembly.FullName);
			Version = assemblyName.Version.ToString();

			ToolGuid = new Guid("C9655C1B-8870-45EA-9E4D-B2DA706A4BFF");

			BusinessLogicAssemblyPath = "Zallevia.FunctionTool.ElreVia.dll";

			// The help tile is built during construction, so the embedded image is read before any
			// other metadata entry is added.
			Metadata.Add("HelpTile_V0.1", GetHelpMetadataString());
			Metadata.Add("ElreviaProductCodes", string.Join(";", ElreviaProductCodes));
			Metadata.Add("ElreviaProfiles", string.Join(";", ElreviaProfiles));
			Metadata.Add("ElreviaAltProductCodes", string.Join(";", ElreviaAltProductCodes));
			Metadata.Add("ElreviaAltProfiles", string.Join(";", ElreviaAltProfiles));
			Metadata.Add("ElreviaMinVersion", ElreviaMinVersion);
			Metadata.Add("ToolDescription", ToolDescription);
			Metadata.Add("DefaultOptions", DefaultOptions);
			Metadata.Add("DefaultOptionsFormatVersion", DefaultOptionsFormatVersion.ToString(CultureInfo.InvariantCulture));
			Metadata.Add(MajorCompatibility_V2, "2");

			// Release notes are added last, after all the fixed keys, and need the assembly to
			// locate both the files and the embedded copies.
			ApplyReleaseNotes(assembly);
		}

		private void ApplyReleaseNotes(Assembly assembly)
		{
			string releaseNotesDe, releaseNotesEn;

			// Files are looked up in the directory of the manifest assembly, so the notes there
			// can be replaced without rebuilding.
			var toolPath = System.IO.Path.GetDirectoryName(assembly.Location);
			try
			{
				using (var reader = new StreamReader(File.OpenRead(Path.Combine(toolPath, "releasenotes_de.txt")), Encoding.UTF8))
				{
					releaseNotesDe = reader.ReadToEnd();
				}
			}
			catch (Exception)
			{
				// Any failure to open or read the file falls through to the embedded copy. That
				// copy is prefixed with a German warning that no current notes were found, so the
				// reader knows the text may be older.
				using (var reader = new StreamReader(assembly.GetManifestResourceStream("Zallevia.FunctionTool.ElreVia.Manifest.Properties.releasenotes_de.txt"), Encoding.UTF8))
				{
					releaseNotesDe = "ACHTUNG: Keine aktuellen Release Notes gefunden!\r\n\r\n" + reader.ReadToEnd();
				}
			}

			try
			{
				using (var reader = new StreamReader(File.OpenRead(Path.Combine(toolPath, "releasenotes_en.txt")), Encoding.UTF8))
				{
					releaseNotesEn = reader.ReadToEnd();
				}
			}
			catch (Exception)
			{
				// Same fallback as for German: the embedded English copy, prefixed with a warning.
				using (var reader = new StreamReader(assembly.GetManifestResourceStream("Zallevia.FunctionTool.ElreVia.Manifest.Properties.releasenotes_en.txt"), Encoding.UTF8))
				{
					releaseNotesEn = "WARNING: latest release notes not found!\r\n\r\n" + reader.ReadToEnd();
				}
			}

			// Serialized as {"releaseNotes":[{"lang":"","text":...},{"lang":"DE","text":...}]},
			// with English under the empty lang.
			Metadata.Add(
				"ReleaseNotes",
				JsonConvert.SerializeObject(
					new
					{
						releaseNotes = new[] {
							new { lang = "", text = releaseNotesEn },
							new { lang = "DE", text = releaseNotesDe }
						}
					}
				)
			);
		}

		private string GetHelpMetadataString()
		{
			var helpInformation = new TileInformation { HelpRootFolder = "Help" };
			var assembly = typeof(ElreViaManifest).GetTypeInfo().Assembly;

			using (var stream = assembly.GetManifestResourceStream("Zallevia.FunctionTool.ElreVia.Manifest.Properties.elrevia.png"))
			{
				// The buffer is sized exactly to the resource length. A MemoryStream over a fixed
				// array cannot grow, so CopyTo fills it precisely.
				_mem = new byte[stream.Length];
				using (var ms = new MemoryStream(_mem))
				{
					stream.CopyTo(ms);
				}
			}

			var langInfo = new TileInformation.LangInfo()
			{
				Language = "de",
				Title = "Programmierung",
				Description = "Informationen über die Programmierumgebung",
				HelpFileName = "elrevia.chm",
				Image = Convert.ToBase64String(_mem),
			};
			helpInformation.LangList.Add(langInfo);

			// The English entry reuses the same image and help file name; only the title and
			// description differ from the German entry.
			langInfo = new TileInformation.LangInfo()
			{
				Language = "en",
				Title = "Programming",
				Description = "Informations about the programming environment",
				Image = Convert.ToBase64String(_mem),
				HelpFileName = "elrevia.chm",
			};
			helpInformation.LangList.Add(langInfo);

			// The result is a JSON string stored under the HelpTile_V0.1 key.
			return JsonConvert.SerializeObject(helpInformation);
		}
	}
}
