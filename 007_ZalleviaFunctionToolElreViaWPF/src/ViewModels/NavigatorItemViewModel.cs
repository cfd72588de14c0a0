/*
 * Presents one project-structure node as a bindable navigator tree item. Each display property
 * raises a change notification only when its value actually changes. The constructor adds the
 * child nodes in comparer order and then calls Refresh once. Refresh rebuilds the label, icon,
 * font, colours and status images from the object manager, online manager, language model, code
 * indicator service and the data source and device controllers. If the object is not loaded yet,
 * Refresh shows a loading label and subscribes to the object manager's load event; ObjectLoaded
 * unsubscribes and calls Refresh again when the matching object arrives.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Text;
using System.Windows;
using System.Windows.Media;
using _3S.ElreVia;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.LanguageModel;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.Core.Online;
using _3S.ElreVia.DataSourcesObject;
using _3S.ElreVia.DeviceObject;
using _3S.ElreVia.DUTObject;
using _3S.ElreVia.POUObject;
using _3S.ElreVia.NavigatorControl;
using _3S.ElreVia.TextList;
using _3S.ElreVia.VarDeclObject;
using Zallevia.FunctionTool.ElreViaService;
using Zallevia.FunctionTool.ElreViaService.View;
using Zallevia.FunctionTool.ElreViaWPF.Properties;
using Zallevia.ToolSuite.SDK.Drawing;
using IDeviceObject = _3S.ElreVia.DeviceObject.IDeviceObject;

namespace Zallevia.FunctionTool.ElreViaWPF.ViewModels
{
	public class NavigatorItemViewModel : NavigatorViewModelBase
	{
		/// <summary>
		/// Union of every value declared in ModuleStatus, built by the static constructor. ANDing a
		/// runtime status with it drops any bits that the enum does not define before the status is
		/// classified.
		/// </summary>
		private static readonly ModuleStatus _definedModuleStatusBits ;
		bool _isSelected;
		bool _isExpanded;
		bool _isVisible;
		bool _isEnabled;
		ImageSource _smallImage;
		IEnumerable<AutomatedTestReadyImageSource> _statusImages;
		/// <summary>
		/// The node this item mirrors. It is fixed at construction, and Refresh uses its project
		/// handle and object guid as the key for every object manager, online manager and
		/// controller lookup.
		/// </summary>
		readonly IPSNode _psNode;
		FontWeight _fontWeight;
		TextDecorationCollection _textDecorations;
		FontStyle _fontStyle;
		Brush _background;
		Brush _foreground;
		string _name;

		/// <summary>
		/// Runs once before the type is first used, so the mask is complete before any Refresh.
		/// Example: with declared values 0x1, 0x2 and 0x8, the mask becomes 0xB.
		/// </summary>
		static NavigatorItemViewModel()
		{
			foreach (ModuleStatus moduleStatus in Enum.GetValues(typeof(ModuleStatus)))
			{
				_definedModuleStatusBits |= moduleStatus;
			}
		}

		public NavigatorItemViewModel(IPSNode psNode, Workspace workspace)
			: base(workspace)
		{
			// Items start visible, enabled and expanded; Refresh may later turn IsEnabled off for
			// disabled devices, connectors or failing modules.
			_isVisible = true;
			_isEnabled = true;
			_psNode = psNode;
			_isExpanded = true;
#pragma warning disable 618
			_fontStyle = FontStyles.Normal;
#pragma warning restore 618
			_foreground = Brushes.Aqua;

			// ToList materialises the sorted sequence before the loop starts. Each child is added
			// with its own node index.
			foreach (IPSNode node in _psNode.GetNodes().OrderBy(n => n, PSNodeComparer.Default).ToList())
			{
				Add(node, node.Index);
			}
			// Fills the display state once the children exist. The tree model calls Refresh again
			// later, and so does ObjectLoaded.
			Refresh();
		}

		/// <summary>
		/// Like the other display properties, the setter returns early on an equal value, so
		/// bindings are notified only on a real change.
		/// </summary>
		public bool IsSelected
		{
			get => _isSelected;
			set
			{
				if (value == _isSelected)
				{
					return;
				}
				_isSelected = value;
				OnPropertyChanged(nameof(IsSelected));
			}
		}

		public bool IsVisible
		{
			get => _isVisible;
			set
			{
				if (value == _isVisible)
				{
					return;
				}
				_isVisible = value;
				OnPropertyChanged(nameof(IsVisible));
			}
		}

		public bool IsEnabled
		{
			get => _isEnabled;
			set
			{
				if (value == _isEnabled)
				{
					return;
				}
				_isEnabled = value;
				OnPropertyChanged(nameof(IsEnabled));
			}
		}

		public bool IsExpanded
		{
			get => _isExpanded;
			set
			{
				if (value == _isExpanded)
				{
					return;
				}
				_isExpanded = value;
				OnPropertyChanged(nameof(IsExpanded));
			}
		}

		public string Name
		{
			get => _name;
			set
			{
				if (value == _name)
				{
					return;
				}
				_name = value;
				OnPropertyChanged(nameof(Name));
			}
		}

		public FontWeight FontWeight
		{
			get => _fontWeight;
			set
			{
				if (value == _fontWeight)
				{
					return;
				}
				_fontWeight = value;
				OnPropertyChanged(nameof(FontWeight));
			}
		}

		public FontStyle FontStyle
		{
			get => _fontStyle;
			set
			{
				if (value == _fontStyle)
				{
					return;
				}
				_fontStyle = value;
				OnPropertyChanged(nameof(FontStyle));
			}
		}

		public TextDecorationCollection TextDecorations
		{
			get => _textDecorations;
			set
			{
				// The static Equals accepts null on either side, so clearing the decorations to
				// null is compared without throwing.
				if (Equals(value, _textDecorations))
				{
					return;
				}
				_textDecorations = value;
				OnPropertyChanged(nameof(TextDecorations));
			}
		}

		public IEnumerable<AutomatedTestReadyImageSource> StatusImages
		{
			get => _statusImages;
			set
			{
				// The same instance, or null on both sides, returns at once.
				if (ReferenceEquals(_statusImages, value))
				{
					return;
				}
				if (_statusImages != null)
				{
					// If the old and new sequences hold the same images in the same order, no
					// notification is raised. A first non-null list, or null replacing a list,
					// always notifies.
					if (value != null && _statusImages.SequenceEqual(value))
					{
						return;
					}
				}
				_statusImages = value;
				OnPropertyChanged(nameof(StatusImages));
			}
		}

		/// <summary> the source of our small image </summary>
		public ImageSource SmallImage
		{
			get => _smallImage;
			set
			{
				if (Equals(value, _smallImage))
				{
					return;
				}
				_smallImage = value;
				OnPropertyChanged(nameof(SmallImage));
			}
		}

		public IPSNode PsNode => _psNode;

		public Brush Background
		{
			get => _background;
			set
			{
				if (Equals(value, _background))
				{
					return;
				}
				_background = value;
				OnPropertyChanged(nameof(Background));
			}
		}

		public Brush Foreground
		{
			get => _foreground;
			set
			{
				if (Equals(value, _foreground))
				{
					return;
				}
				_foreground = value;
				OnPropertyChanged(nameof(Foreground));
			}
		}

		/// <summary>
		/// Creates the list on the first item. As a result, moduleStatuses in Refresh stays null
		/// when no image applies, and StatusImages is then set to null.
		/// </summary>
		private void Add<T>(T item, ref List<T> list )
		{
			if (null == list)
				list = new List <T>();

			list.Add( item );            
		}

        /// <summary> called from tree model to refresh node display </summary>
		public void Refresh()
		{
			var objMgr = APEnvironment.ObjectMgr;
			// A missing object only gets the "does not exist" label; the icon, font, colours and
			// images keep their previous values.
			if (!objMgr.ExistsObject(_psNode.ProjectHandle, _psNode.ObjectGuid))
			{
				Name = Resources.Elrevia_WPF_ObjectDoesNotExist;
				return;
			}
			SmallImage =
				APEnvironment.Frame.GetIconForObject(_psNode.GetMetaObjectStub(), false)
					.ToImageSource();

			IProject primaryProject = APEnvironment.Engine.Projects.PrimaryProject;
			// Bold marks the active application of the primary project. Both the project handle
			// and the object guid must match, and without a primary project the weight is Normal.
			FontWeight = primaryProject != null && primaryProject.Handle == _psNode.ProjectHandle &&
						 primaryProject.ActiveApplication == _psNode.ObjectGuid
				? FontWeights.Bold
				: FontWeights.Normal;

			// The label starts with the node name, and each branch below extends it. It is written
			// to Name only at the end, apart from the loading case.
			var sb = new StringBuilder(_psNode.GetNameEx(true));

			// An object that is not loaded only shows "name (loading)". Removing the handler
			// before adding it keeps a single subscription even if Refresh runs several times
			// before the load.
			if (!objMgr.IsObjectLoaded(_psNode.ProjectHandle, _psNode.ObjectGuid))
			{
				sb.Append(" (loading)");
				Name = sb.ToString();
				objMgr.ObjectLoaded -= ObjectLoaded;
				objMgr.ObjectLoaded += ObjectLoaded;
				return;
			}

			// Default text colour. The code indicator can replace it, and build exclusion
			// overrides it with teal.
			SolidColorBrush penColor = Brushes.Black;
			List<AutomatedTestReadyImageSource> moduleStatuses = null;

			Type psObjectType = _psNode.GetObjectType();
			// Logical devices append the names of their mapped devices, using "[->" for a physical
			// device and "[<-" otherwise. Example: mapped devices A and B on a physical device
			// give "Name [->A, B] ". Unmapped entries are skipped, and nothing is appended if none
			// is mapped.
			if (typeof(ILogicalDevice).IsAssignableFrom(psObjectType))
			{
				var lDevice = (ILogicalDevice)objMgr.GetObjectToRead(_psNode.ProjectHandle, _psNode.ObjectGuid).Object;
				if (lDevice.MappedDevices.Count > 0)
				{
					var childNames = new StringBuilder();
					foreach (var childName in lDevice.MappedDevices.Cast<IMappedDevice>().Where(mappedDevice => mappedDevice.IsMapped))
					{
						if (childNames.Length > 0)
						{
							childNames.Append(", ");
						}
						else
						{
							if (lDevice.IsPhysical)
							{
								childNames.Append(" [->");
							}
							else
							{
								childNames.Append(" [<-");
							}
						}
						childNames.Append(childName.MappedDevice);
					}
					if (childNames.Length > 0)
					{
						childNames.Append("] ");
						sb.Append(childNames);
					}
				}
			}

			// A logged-in online application gets a light green background and, for the five
			// listed states, a localized state text. Other states add no text. When not logged in,
			// the background is cleared.
			if (_psNode.IsOnlineApplicationObject())
			{
				IOnlineApplication onlineApplication = APEnvironment.OnlineMgr.GetApplication(_psNode.ObjectGuid);
				if (onlineApplication != null)
				{
					if (onlineApplication.IsLoggedIn)
					{
						Background = Brushes.LightGreen;
						switch (onlineApplication.ApplicationState)
						{
							case ApplicationState.BPWrite:
							case ApplicationState.Run:
							case ApplicationState.Stop:
							case ApplicationState.InitRetain:
							case ApplicationState.Reset:
								var rm = Resources.ResourceManager;
								// The resource key is built from the enum name; for example, the
								// Run state looks up Elrevia_WPF_ApplicationState_Run.
								var key = $"Elrevia_WPF_ApplicationState_{onlineApplication.ApplicationState}";
								sb.Append(" [" + rm.GetString(key) + "]");
								break;
						}
					}
					else
					{
						Background = null;
					}
				}
			}
			else if (_psNode.IsDevice())
			{
				// A connected device gets a green background plus the connected text and its type
				// display name. Otherwise only the type name is appended in parentheses and the
				// background is cleared.
				IOnlineDevice onlineDevice = APEnvironment.OnlineMgr.GetOnlineDevice(_psNode.ObjectGuid);
				if ((onlineDevice != null) && onlineDevice.IsConnected)
				{
					Background = Brushes.LightGreen;
					sb.Append(" [")
					   .Append(Resources.Elrevia_WPF_DeviceState_Connected)
					   .Append(" (").Append(Workspace.GetTypeDisplayName(_psNode)).Append(')');
				}
				else
				{
					Background = null;
					sb.Append(" (").Append(Workspace.GetTypeDisplayName(_psNode)).Append(")");
				}
				IDeviceObject deviceObject = (IDeviceObject)objMgr.GetObjectToRead(_psNode.ProjectHandle, _psNode.ObjectGuid).Object;
				IDeviceObject13 deviceObject13 = deviceObject as IDeviceObject13;
				// When the object offers IDeviceObject13, its inherited disable flag decides;
				// otherwise the device's own Disable flag is used.
				IsEnabled = deviceObject13 != null ? !deviceObject13.InheritedDisable : !deviceObject.Disable;
				TextDecorations = deviceObject.Exclude ? System.Windows.TextDecorations.Strikethrough : null;
				IDeviceObject4 deviceObject4 = deviceObject as IDeviceObject4;
				// Italic marks simulation mode, and only objects offering IDeviceObject4 can
				// report it.
				FontStyle = (deviceObject4 != null) && deviceObject4.SimulationMode ? FontStyles.Italic : FontStyles.Normal;
			}
			else if (_psNode.IsExplicitConnector())
			{
				IIoProvider2 ioProvider = objMgr.GetObjectToRead(_psNode.ProjectHandle, _psNode.ObjectGuid).Object as IIoProvider2;
				// A connector whose object does not offer IIoProvider2 counts as enabled.
				IsEnabled = ioProvider == null || !ioProvider.Disabled;
			}
			else if (_psNode.IsPou())
			{
				// A POU is tagged by the first operator token in its declaration: FUN, FB or PRG.
				// Any other first operator, or none at all, adds no tag.
				string declSnippet = ((IPOUObject)_psNode.GetObject(false)).Interface.GetDeclarationSnippet();
				if (declSnippet != null)
				{
					IScanner scanner = APEnvironment.LanguageModelMgr.CreateScanner(declSnippet, false, false, false, false);
					IToken itok;
					Operator varKind = Operator.Unknown;
					while (scanner.GetNext(out itok) != TokenType.Eof)
					{
						if (itok.Type == TokenType.Operator)
						{
							varKind = scanner.GetOperator(itok);
							break;
						}
					}
					switch (varKind)
					{
						case Operator.Function:
							sb.Append(" (FUN)");
							break;

						case Operator.FunctionBlock:
							sb.Append(" (FB)");
							break;

						case Operator.Program:
							sb.Append(" (PRG)");
							break;
					}
				}
			}
			else if (_psNode.IsPouMethodObject() || _psNode.IsInterfaceMethodObject() ||
					 _psNode.IsPropertyObject() || _psNode.IsInterfacePropertyObject() ||
					 _psNode.IsPropertyAccessorObject())
			{
				// retrieve the interface of the method through reflection since the IMethodObject interface is not available for accessing the attribute 'Interface'
				var method = _psNode.GetObject(false);
				var methodType = method.GetType();
				// Each null-conditional step yields null when the object has no Interface property
				// or its value is not a snippet provider; in that case no tag is added.
				PropertyInfo getInterfaceProperty = methodType.GetProperty("Interface");
				MethodInfo getMethod = getInterfaceProperty?.GetGetMethod();
				var interfaceObject = getMethod?.Invoke(method, null);
				var varDeclObject = interfaceObject as IVarDeclObject;
				var snippetProvider = varDeclObject as ILanguageModelSnippetProvider;
				string declSnippet = snippetProvider?.GetDeclarationSnippet();

				if (declSnippet != null)
				{
					IScanner scanner = APEnvironment.LanguageModelMgr.CreateScanner(declSnippet, false, false, false, false);
					bool isModifierFound = false;
					IToken itok;
					// Scans operator tokens until the first private, protected or internal one and
					// appends that modifier. Any other operator is skipped.
					while (scanner.GetNext(out itok) != TokenType.Eof && !isModifierFound)
					{
						if (itok.Type == TokenType.Operator)
						{
							switch (scanner.GetOperator(itok))
							{
								case Operator.Private:
									sb.Append(" (private)");
									isModifierFound = true;
									break;

								case Operator.Protected:
									sb.Append(" (protected)");
									isModifierFound = true;
									break;

								case Operator.Internal:
									sb.Append(" (internal)");
									isModifierFound = true;
									break;									
							}
						}
					}
				}
			}
			else if (_psNode.IsDutObject())
			{
				// After the data type definition operator, the next operator token picks STRUCT,
				// UNION or ENUM. Any other operator, no following operator, or no definition
				// operator at all falls to ALIAS.
				string declSnippet = ((IDUTObject)_psNode.GetObject(false)).Interface.GetDeclarationSnippet();
				if (declSnippet != null)
				{
					IScanner scanner = APEnvironment.LanguageModelMgr.CreateScanner(declSnippet, false, false, false, false);
					Operator dataType = Operator.Unknown;
					bool isDataType = false;
					IToken itok;
					while (scanner.GetNext(out itok) != TokenType.Eof && !isDataType)
					{
						if (itok.Type == TokenType.Operator && scanner.GetOperator(itok) == Operator.DefineDataType)
						{
							while (scanner.GetNext(out itok) != TokenType.Eof)
							{
								if (itok.Type == TokenType.Operator)
								{
									dataType = scanner.GetOperator(itok);
									isDataType = true;
									break;
								}
							}
						}
					}
					switch (dataType)
					{
						case Operator.Structure:
							sb.Append(" (STRUCT)");
							break;

						case Operator.Union:
							sb.Append(" (UNION)");
							break;

						case Operator.Enumeration:
							sb.Append(" (ENUM)");
							break;

						default:
							sb.Append(" (ALIAS)");
							break;
					}
				}
			}
			else if (_psNode.IsTextListEnumerationObject())
			{
				// ENUM is appended only when an enumeration operator follows the data type
				// definition operator. The outer loop stops after the first definition operator
				// either way.
				string declSnippet = ((ITextListEnumerationObject)_psNode.GetObject(false)).Interface.GetDeclarationSnippet();
				if (declSnippet != null)
				{
					IScanner scanner = APEnvironment.LanguageModelMgr.CreateScanner(declSnippet, false, false, false, false);
					IToken itok;
					Operator dataType = Operator.Unknown;
					while (scanner.GetNext(out itok) != TokenType.Eof && dataType == Operator.Unknown)
					{
						if (itok.Type == TokenType.Operator && scanner.GetOperator(itok) == Operator.DefineDataType)
						{
							while (scanner.GetNext(out itok) != TokenType.Eof)
							{
								if (itok.Type == TokenType.Operator && scanner.GetOperator(itok) == Operator.Enumeration)
								{
									sb.Append(" (ENUM)");
									dataType = Operator.Enumeration;
									break;
								}
							}
							break;
						}
					}
				}
			}

			// Obsolete code turns the text blue and unused code turns it grey. Without the
			// service, or for any other state, black stays.
			var codeIndicatorServiceOrNull = APEnvironment.CodeIndicatorServiceOrNull;
			if (codeIndicatorServiceOrNull != null)
				switch (codeIndicatorServiceOrNull.GetState(_psNode.GetMetaObjectStub()))
				{
					case CodeIndicatorState.HasObsolete:
						penColor = Brushes.Blue;
						break;
					case CodeIndicatorState.HasUnused:
						penColor = Brushes.Gray;
						break;
				}

			// Build exclusion overrides the code indicator colour, and it also suppresses every
			// data source and module status image below.
			bool isExcludedFromBuild = APEnvironment.LanguageModelMgr.IsExcludedFromBuild(_psNode.ProjectHandle,_psNode.ObjectGuid);
			Foreground = isExcludedFromBuild ? Brushes.Teal : penColor;

			if (_psNode.IsExternalImplementation())
			{
				sb.Append(" (EXT)");
			}

			var ds = APEnvironment.DataSourceControllerOrNull;
			if (ds != null && !isExcludedFromBuild)
			{
				// An unverified connection shows an error even when Ok is set. A verified
				// connection shows OK if Ok is set, otherwise no license if that bit is set,
				// otherwise unknown. When GetDataSourceState returns false, no image is added.
				if (typeof(IDataSourceObject).IsAssignableFrom(_psNode.GetObjectType()) ||
					typeof(IDataSourcesObject).IsAssignableFrom(_psNode.GetObjectType()))
				{
					DataSourceState dsState;
					if (ds.GetDataSourceState(_psNode.ProjectHandle, _psNode.ObjectGuid, out dsState))
					{
						AutomatedTestReadyImageSource imageSource;
						if ((dsState & DataSourceState.ConnectionVerified) != DataSourceState.ConnectionVerified)
						{
							imageSource = ImageSources.ModuleError;
						}
						else
						{
							if ((dsState & DataSourceState.Ok) == DataSourceState.Ok)
							{
								imageSource = ImageSources.ModuleOK;
							}
							else
							{
								if ((dsState & DataSourceState.NoLicense) == DataSourceState.NoLicense)
								{
									imageSource = ImageSources.ModuleNoLicense;
								}
								else
								{
									imageSource = ImageSources.ModuleUnknown;
								}
							}
						}
						Add( imageSource, ref moduleStatuses );
					}
				}
			}

			var dc = APEnvironment.DeviceControllerOrNull;
			if (dc != null && !isExcludedFromBuild)
			{
				// All module runtime infos are folded into one bit set. Infos flagged IsOnModule
				// are used first, and each must have ConfigurationOk. Only if none exists are all
				// infos with an available status used, and each of those must have Enabled
				// instead.
				if (_psNode.IsDevice() || _psNode.IsExplicitConnector())
				{
					ModuleStatus moduleStatusBits = 0;
					bool isEnabled = true;

					IModuleRuntimeInfo[] moduleRim = dc.GetDeviceInfo(_psNode.ProjectHandle, _psNode.ObjectGuid);

					bool addImage = false;

					foreach (IModuleRuntimeInfo mri in moduleRim.Where(mri => mri.StatusAvailable && (mri.Status & ModuleStatus.IsOnModule) == ModuleStatus.IsOnModule))
					{
						addImage = true;

						if ((mri.Status & ModuleStatus.ConfigurationOk) != ModuleStatus.ConfigurationOk)
						{
							isEnabled = false;
						}

						// The XOR flips the listed bits: those present drop to 0 and those absent
						// rise to 1, while other defined bits pass unchanged. Enabled is then
						// cleared entirely. Example: all seven listed bits plus Diagnosis leave
						// only Diagnosis.
						ModuleStatus allHighBitsButConfOk = mri.Status & _definedModuleStatusBits;
						allHighBitsButConfOk ^= (ModuleStatus.Enabled | ModuleStatus.IsOnModule | ModuleStatus.ConfigurationOk | ModuleStatus.BusOk | ModuleStatus.ModuleInvisible | ModuleStatus.ConfigurationMatch | ModuleStatus.Warning);
						allHighBitsButConfOk &= ~ModuleStatus.Enabled;

						moduleStatusBits |= allHighBitsButConfOk;
					}

					if (!addImage)
					{
						foreach (IModuleRuntimeInfo mri in moduleRim.Where(mri => mri.StatusAvailable))
						{
							addImage = true;
							if ((mri.Status & ModuleStatus.Enabled) != ModuleStatus.Enabled)
							{
								isEnabled = false;
							}

							ModuleStatus allHighBitsButOk =
								mri.Status & _definedModuleStatusBits;
							// This pass flips a shorter list, so IsOnModule and ConfigurationOk
							// pass through unchanged, and Enabled is not cleared afterwards.
							allHighBitsButOk ^= (ModuleStatus.Enabled | ModuleStatus.BusOk | ModuleStatus.ModuleInvisible | ModuleStatus.ConfigurationMatch | ModuleStatus.Warning);

							moduleStatusBits |= allHighBitsButOk;
						}
					}

					// Any failing info disables the item and no image is added. Otherwise, when an
					// image applies, IsEnabled is forced true, replacing any value set by the
					// device branch above.
					if (!isEnabled)
					{
						IsEnabled = false;
					}

					if (addImage && isEnabled)
					{
						AutomatedTestReadyImageSource imageSource = null;

						IsEnabled = true;

						// This branch is taken when only Diagnosis and NoLicense may be set.
						// NoLicense picks the no-license image or its diagnosis variant, and
						// Diagnosis alone picks the diagnosis image. With no bits at all, the I/O
						// application is checked.
						if ((moduleStatusBits & ~(ModuleStatus.Diagnosis | ModuleStatus.NoLicense)) == 0)
						{
							if ((moduleStatusBits & ModuleStatus.NoLicense) == ModuleStatus.NoLicense)
							{
								imageSource = (moduleStatusBits & ModuleStatus.Diagnosis) == ModuleStatus.Diagnosis
												? ImageSources.ModuleNoLicenseDiagnosis
												: ImageSources.ModuleNoLicense;
							}
							else if ((moduleStatusBits & ModuleStatus.Diagnosis) == ModuleStatus.Diagnosis)
							{
								imageSource = ImageSources.ModuleDiagnosis;
							}
							else
							{
								// The root node's driver info names the I/O application. If that
								// application exists and is known online, Stop without
								// UpdateIOsInStop shows unknown; any other state shows OK. If any
								// link in that chain is missing, OK is shown.
								bool found = false;
								var parentNode = _psNode.GetRoot();
								if (parentNode != null)
								{
									IPSNode parentIoApp = parentNode;
									var iom = objMgr.GetObjectToRead(parentIoApp.ProjectHandle, parentIoApp.ObjectGuid);
									var dob = iom.Object as IDeviceObject2;
									var driverInfo = dob?.DriverInfo as IDriverInfo4;
									if (driverInfo != null)
									{
										Guid ioAppGuid = driverInfo.IoApplication;
										if (objMgr.ExistsObject(_psNode.ProjectHandle, ioAppGuid))
										{
											var appInfo = APEnvironment.OnlineMgr.GetApplication(ioAppGuid);
											if (appInfo != null)
											{
												found = true;

												if (appInfo.ApplicationState == ApplicationState.Stop &&
													!driverInfo.UpdateIOsInStop)
												{
													imageSource = ImageSources.ModuleUnknown;
												}
												else
												{
													imageSource = ImageSources.ModuleOK;
												}
											}
										}
									}
								}
								if (!found)
								{
									imageSource = ImageSources.ModuleOK;
								}
							}
						}
						else
						{
							// Redundancy passive comes first. Next come the exact sets Diagnosis,
							// Warning, or both together. Any other combination, for example
							// Warning plus BusOk, is an error, using the diagnosis variant when
							// Diagnosis is set.
							if ((moduleStatusBits & ModuleStatus.RedundancyPassive) == ModuleStatus.RedundancyPassive)
							{
								imageSource = (moduleStatusBits & ModuleStatus.Diagnosis) == ModuleStatus.Diagnosis
												? ImageSources.ModuleRedundancyPassiveDiagnosis
												: ImageSources.ModuleRedundancyPassive;
							}
							else
							{
								switch (moduleStatusBits)
								{
									case ModuleStatus.Diagnosis:
										imageSource = ImageSources.ModuleDiagnosis;
										break;

									case ModuleStatus.Warning:
										imageSource = ImageSources.ModuleWarning;
										break;

									case ModuleStatus.Warning | ModuleStatus.Diagnosis:
										imageSource = ImageSources.ModuleWarningDiagnosis;
										break;

									default:
										imageSource = (moduleStatusBits & ModuleStatus.Diagnosis) == ModuleStatus.Diagnosis
														? ImageSources.ModuleErrorDiagnosis
														: ImageSources.ModuleError;
										break;
								}
							}
						}
						Add(imageSource, ref moduleStatuses);
					}
				}
			}

			// Unknown takes precedence over incomplete deserialization. Both add a tag and a light
			// red background that replaces any green background set above.
			if (_psNode.IsUnknownObject())
			{
                sb.Append(" [").Append(Resources.Elrevia_WPF_Unknown).Append(']');
                Background = new SolidColorBrush(Color.FromArgb(255, 255, 186, 186));
			}
			else if (_psNode.ObjectDeserializedIncompletely())
			{
                sb.Append(" [").Append(Resources.Elrevia_WPF_Incomplete).Append(']');
                Background = new SolidColorBrush(Color.FromArgb(255, 255, 186, 186));
			}

            // StatusImages becomes null when no image was added. Name is assigned last, so the
            // view receives the complete label.
            StatusImages = moduleStatuses;
            Name = sb.ToString();
        }

		/// <summary>
		/// Load events for other objects are ignored. For its own object, the handler unsubscribes
		/// before refreshing, so Refresh can subscribe again if the object still reports as not
		/// loaded.
		/// </summary>
		private void ObjectLoaded(object sender, ObjectEventArgs e) 
		{
			if (e.ObjectGuid != _psNode.ObjectGuid)
			{
				return;
			}

			APEnvironment.ObjectMgr.ObjectLoaded -= ObjectLoaded;
			Refresh();
		}
	}

}
