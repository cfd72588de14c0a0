using System.Collections.Generic;
using _3S.ElreVia.Core.LanguageModel;
using _3S.ElreVia.Core.Online;
using _3S.ElreVia.DeviceScan;

namespace Zallevia.FunctionTool.ElreViaService.Scan
{
	public class ScanResultParser
	{
		private readonly IServiceReader _serviceReader;

		public ScanResultParser(IServiceReader serviceReader)
		{
			_serviceReader = serviceReader;
		}

		/// <summary>
		///     Reads the scan data.
		/// </summary>
		/// <param name="errorCode">Returns the CDS error code of scan operation</param>
		/// <returns></returns>
		public List<IScanConnector> ReadData(out ushort errorCode)
		{
			List<IScanConnector> connectors = new List<IScanConnector>();
			errorCode = 0;

			foreach (IServiceTagReader rootTag in _serviceReader)
			{
				if (rootTag.IsDataTag)
				{
					//Check for error tags...
					if (rootTag.TagId == 1)
					{
						errorCode = rootTag.ReadUShort();
					}

					if (rootTag.TagId == 65407)
					{
						errorCode = rootTag.ReadUShort();
					}
				}

				//We are only interested in list tags with id 129, their sub tags contain the scanned data.
				if (rootTag.IsDataTag) continue;
				if (rootTag.TagId != 129) continue;

				ScanConnector scanConnector = null;

				//Now scan the connectors...
				foreach (IServiceTagReader subTag in rootTag)
				{
					if (!subTag.IsDataTag) continue;

					switch (subTag.TagId)
					{
						case 2:
							scanConnector = new ScanConnector
							{
								DeviceType = subTag.ReadUShort(),
								NumParameters = subTag.ReadUShort()
							};
							connectors.Add(scanConnector);
							break;

						case 3:
							ScanParameter scanParameter = new ScanParameter
							{
								ParameterID = subTag.ReadInt(),
								Length = subTag.ReadUShort(),
								DataType = subTag.ReadUShort()
							};
							scanParameter.Data = new ByteData(subTag.ReadBytes(), (TypeClass)scanParameter.DataType, _serviceReader.ByteOrder);
							scanConnector?.Parameters.Add(scanParameter);
							break;
					}
				}
			}
			return connectors;
		}
	}
}
