// Stands in for the Zallevia suite's contracts and SDK (Zallevia.Tool.Contract): the base of a tool's manifest.
using System;
using System.Collections.Generic;

namespace Zallevia.Tool.Contract
{
	public abstract class FunctionToolManifest : ToolManifest
	{
	}

	public abstract class ToolManifest
	{
		public string Id { get; set; }

		public string Version { get; set; }

		public Guid ToolGuid { get; set; }

		public string BusinessLogicAssemblyPath { get; set; }

		public Dictionary<string, string> Metadata { get; } = new Dictionary<string, string>();
	}
}
