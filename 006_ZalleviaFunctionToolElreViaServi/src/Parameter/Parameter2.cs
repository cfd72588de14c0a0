/*
 * Exposes a device-object parameter through the ICdsParameter2 contract by wrapping the IParameter
 * given to the constructor. Most members first test whether the wrapped object also implements one
 * particular numbered IParameterN interface. If it does, the member hands the real read or write
 * to ElreVia.Singleton.Invoke as a delegate at normal dispatcher priority. If it does not, the
 * member throws the exception built by the inherited OperationNotSupported helper, named after
 * that member. Enum values cross between the contract enums and the device enums by numeric casts.
 */
using System;
using System.Windows.Threading;
using _3S.ElreVia.DeviceObject;
using Zallevia.ElreVia.Contract;
using Zallevia.ElreVia.Contract.Parameter;

namespace Zallevia.FunctionTool.ElreViaService.Parameter
{
    /// <summary>
    /// What this wrapper can do depends on which numbered IParameterN interfaces the wrapped object
    /// implements. Any member except GetAccessRight, SetAccessRight and Section can throw a
    /// not-supported exception, so callers must be ready for that on each member separately.
    /// </summary>
    internal class Parameter2 : Parameter, ICdsParameter2
    {
        /// <summary>
        /// The wrapped parameter goes to the base class, which exposes it as InnerObject. No
        /// capability check happens here, so an object with none of the extension interfaces is
        /// accepted and only fails when a member that needs one is used.
        /// </summary>
        public Parameter2(IParameter parameter)
            : base(parameter)
        {
        }

        /// <summary>
        /// Overrides the base behaviour and requires IParameter3. The as-cast runs on the calling
        /// thread and the lambda captures the resulting reference. The Wrap conversion of
        /// description also happens inside the delegate passed to Invoke, not before it.
        /// </summary>
        public override void SetDescription(StringRef description)
        {
            IParameter3 parameter3 = InnerObject as IParameter3;
            if (parameter3 != null)
            {
                // Every Invoke call in this class passes DispatcherPriority.Normal; none of them
                // uses a higher or lower priority.
                ElreVia.Singleton.Invoke(() => parameter3.SetDescription(description.Wrap()), DispatcherPriority.Normal);
                return;
            }

            // OperationNotSupported returns the exception rather than throwing it, so this throw
            // is what ends the call. nameof keeps the reported name in step with the member if it
            // is renamed.
            throw OperationNotSupported(nameof(SetDescription));
        }

        /// <summary>
        /// Needs the same IParameter3 as SetDescription, so an inner object that supports one of
        /// them supports the other.
        /// </summary>
        public void SetName(StringRef name)
        {
            IParameter3 parameter3 = InnerObject as IParameter3;
            if (parameter3 != null)
            {
                ElreVia.Singleton.Invoke(() => parameter3.SetName(name.Wrap()), DispatcherPriority.Normal);
                return;
            }

            throw OperationNotSupported(nameof(SetName));
        }

        /// <summary>
        /// Requires only IParameter2, the lowest extension level used in this class. newId is
        /// passed through unchanged, with no range or uniqueness check here.
        /// </summary>
        public void SetParameterId(Int64 newId)
        {
            IParameter2 parameter2 = InnerObject as IParameter2;
            if (parameter2 != null)
            {
                ElreVia.Singleton.Invoke(() => parameter2.SetParameterId(newId), DispatcherPriority.Normal);
                return;
            }

            throw OperationNotSupported(nameof(SetParameterId));
        }

        /// <summary>
        /// Uses IParameter12, the same interface the TraceSystemRecord getter needs.
        /// </summary>
        public void SetUnit(StringRef unit)
        {
            IParameter12 parameter12 = InnerObject as IParameter12;
            if (parameter12 != null)
            {
                ElreVia.Singleton.Invoke(() => parameter12.SetUnit(unit.Wrap()), DispatcherPriority.Normal);
                return;
            }

            throw OperationNotSupported(nameof(SetUnit));
        }

        /// <summary>
        /// Needs no extension interface because GetAccessRight is called on InnerObject itself. The
        /// device result is cast by numeric value to CdsAccessRight, so the two enums must keep
        /// matching underlying values. The online flag is passed through as given.
        /// </summary>
        public CdsAccessRight GetAccessRight(bool online)
        {
            return ElreVia.Singleton.Invoke(() => (CdsAccessRight)InnerObject.GetAccessRight(online), DispatcherPriority.Normal);
        }

        /// <summary>
        /// Unlike the other members, a missing IParameter8 does not throw: the method simply
        /// returns, so a caller cannot tell from it whether the right was stored. The
        /// CdsAccessRight value is cast numerically to AccessRight, so an undefined contract value
        /// reaches the device object as the same integer.
        /// </summary>
        public void SetAccessRight(bool online, CdsAccessRight accessRight)
        {
            IParameter8 parameter8 = InnerObject as IParameter8;

            if (parameter8 != null)
            {
                ElreVia.Singleton.Invoke(() => parameter8.SetAccessRight(online, (AccessRight)accessRight), DispatcherPriority.Normal);
            }
        }

        /// <summary>
        /// The inner Section is read on the calling thread, not through Invoke. Each read builds a
        /// new ParameterSection wrapper, so two reads give two distinct objects around the inner
        /// section.
        /// </summary>
        public ICdsParameterSection Section
        {
            get { return new ParameterSection(InnerObject.Section); }
        }

        /// <summary>
        /// Read-only here and requires IParameter12.
        /// </summary>
        public bool TraceSystemRecord
        {
            get
            {
                IParameter12 parameter12 = InnerObject as IParameter12;
                if (parameter12 != null)
                {
                    return ElreVia.Singleton.Invoke(() => parameter12.TraceSystemRecord, DispatcherPriority.Normal);
                }

                throw OperationNotSupported(nameof(TraceSystemRecord));
            }
        }

        /// <summary>
        /// Both the getter and the setter need IParameter19. The setter captures value in the
        /// lambda, so the assignment happens inside the invoked delegate.
        /// </summary>
        public bool UseRefactoring
        {
            get
            {
                IParameter19 parameter19 = InnerObject as IParameter19;

                if (parameter19 != null)
                {
                    return ElreVia.Singleton.Invoke(() => parameter19.UseRefactoring, DispatcherPriority.Normal);
                }

                throw OperationNotSupported(nameof(UseRefactoring));
            }

            set
            {
                IParameter19 parameter19 = InnerObject as IParameter19;

                if (parameter19 != null)
                {
                    ElreVia.Singleton.Invoke(() => parameter19.UseRefactoring = value, DispatcherPriority.Normal);
                    return;
                }

                throw OperationNotSupported(nameof(UseRefactoring));

            }
        }

        /// <summary>
        /// This is a property despite its method-like name. The Connector wrapper is built inside
        /// the delegate, so both reading the inner connector and wrapping it run through Invoke.
        /// Each read returns a new Connector.
        /// </summary>
        public ICdsConnector GetAssociatedConnector
        {
            get
            {
                IParameter8 parameter8 = InnerObject as IParameter8;

                if (parameter8 != null)
                {
                    return ElreVia.Singleton.Invoke(() => new Connector(parameter8.GetAssociatedConnector), DispatcherPriority.Normal);
                }

                throw OperationNotSupported(nameof(GetAssociatedConnector));
            }
        }

        /// <summary>
        /// The string passes through unchanged in both directions. No null or format check is
        /// applied before it is assigned to the inner object.
        /// </summary>
        public string IecType
        {
            get
            {
                IParameter6 parameter6 = InnerObject as IParameter6;
                if (parameter6 != null)
                {
                    return ElreVia.Singleton.Invoke(() => parameter6.IecType, DispatcherPriority.Normal);
                }

                throw OperationNotSupported(nameof(IecType));
            }

            set
            {
                IParameter6 parameter6 = InnerObject as IParameter6;

                if (parameter6 != null)
                {
                    ElreVia.Singleton.Invoke(() => parameter6.IecType = value, DispatcherPriority.Normal);
                    return;
                }

                throw OperationNotSupported(nameof(IecType));
            }
        }

        /// <summary>
        /// Read-only and shares the IParameter6 requirement with IecType and OnlineParameter.
        /// </summary>
        public Int64 IndexInDevDesc
        {
            get
            {
                IParameter6 parameter6 = InnerObject as IParameter6;

                if (parameter6 != null)
                {
                    return ElreVia.Singleton.Invoke(() => parameter6.IndexInDevDesc, DispatcherPriority.Normal);
                }

                throw OperationNotSupported(nameof(IndexInDevDesc));
            }
        }        
        
        /// <summary>
        /// Read-only through IParameter7, which no other member of this class uses.
        /// </summary>
        public bool IsFileType
        {
            get
            {
                var p = InnerObject as IParameter7;

                if (p != null)
                {
                    return ElreVia.Singleton.Invoke(() => p.IsFileType, DispatcherPriority.Normal);
                }

                throw OperationNotSupported(nameof(IsFileType));
            }
        }

        /// <summary>
        /// LogicalMapOffset, LogicalMapSize, MapOnlyNew and the LogicalParameter getter all read
        /// from IParameter9. An inner object with that interface therefore supports all four reads
        /// at once.
        /// </summary>
        public UInt32 LogicalMapOffset
        {
            get
            {
                IParameter9 parameter9 = InnerObject as IParameter9;

                if (parameter9 != null)
                {
                    return ElreVia.Singleton.Invoke(() => parameter9.LogicalMapOffset, DispatcherPriority.Normal);
                }

                throw OperationNotSupported(nameof(LogicalMapOffset));
            }
        }

        public UInt32 LogicalMapSize
        {
            get
            {
                IParameter9 parameter9 = InnerObject as IParameter9;

                if (parameter9 != null)
                {
                    return ElreVia.Singleton.Invoke(() => parameter9.LogicalMapSize, DispatcherPriority.Normal);
                }

                throw OperationNotSupported(nameof(LogicalMapSize));
            }
        }

        /// <summary>
        /// The getter and setter need different interfaces. Reading uses the IParameter9 property,
        /// while writing calls SetLogicalParameter on IParameter14. An object that implements only
        /// one of them can be read but not written, or written but not read.
        /// </summary>
        public bool LogicalParameter
        {
            get
            {
                IParameter9 parameter9 = InnerObject as IParameter9;

                if (parameter9 != null)
                {
                    return ElreVia.Singleton.Invoke(() => parameter9.LogicalParameter, DispatcherPriority.Normal);
                }

                throw OperationNotSupported(nameof(LogicalParameter));
            }

            set
            {
                IParameter14 parameter14 = InnerObject as IParameter14;

                if (parameter14 != null)
                {
                    ElreVia.Singleton.Invoke(() => parameter14.SetLogicalParameter(value), DispatcherPriority.Normal);
                    return;
                }

                // The reported name is the inner method SetLogicalParameter rather than this
                // property, so the exception names the missing write capability.
                throw OperationNotSupported("SetLogicalParameter");
            }
        }

        public bool MapOnlyNew
        {
            get
            {
                IParameter9 parameter9 = InnerObject as IParameter9;

                if (parameter9 != null)
                {
                    return ElreVia.Singleton.Invoke(() => parameter9.MapOnlyNew, DispatcherPriority.Normal);
                }

                throw OperationNotSupported(nameof(MapOnlyNew));
            }
        }

        /// <summary>
        /// Read-only through IParameter8, which also backs SetAccessRight and
        /// GetAssociatedConnector. Here a missing interface throws rather than being ignored.
        /// </summary>
        public bool NoManualAddress
        {
            get
            {
                IParameter8 parameter8 = InnerObject as IParameter8;

                if (parameter8 != null)
                {
                    return ElreVia.Singleton.Invoke(() => parameter8.NoManualAddress, DispatcherPriority.Normal);
                }
                throw OperationNotSupported(nameof(NoManualAddress));
            }
        }

        /// <summary>
        /// Both accessors need IParameter11, which also supplies DownloadedValue.
        /// </summary>
        public bool OnlineChangeEnabled
        {
            get
            {
                IParameter11 parameter11 = InnerObject as IParameter11;

                if (parameter11 != null)
                {
                    return ElreVia.Singleton.Invoke(() => parameter11.OnlineChangeEnabled, DispatcherPriority.Normal);
                }

                throw OperationNotSupported(nameof(OnlineChangeEnabled));
            }

            set
            {
                IParameter11 parameter11 = InnerObject as IParameter11;

                if (parameter11 != null)
                {
                    ElreVia.Singleton.Invoke(() => parameter11.OnlineChangeEnabled = value, DispatcherPriority.Normal);
                    return;
                }

                throw OperationNotSupported(nameof(OnlineChangeEnabled));
            }
        }

        /// <summary>
        /// Read-only here, even though IParameter15 also backs the writable ConstantValue.
        /// </summary>
        public string OnlineHelpUrl
        {
            get
            {
                IParameter15 parameter15 = InnerObject as IParameter15;

                if (parameter15 != null)
                {
                    return ElreVia.Singleton.Invoke(() => parameter15.OnlineHelpUrl, DispatcherPriority.Normal);
                }

                throw OperationNotSupported(nameof(OnlineHelpUrl));
            }
        }

        public bool OnlineParameter
        {
            get
            {
                IParameter6 parameter6 = InnerObject as IParameter6;

                if (parameter6 != null)
                {
                    return ElreVia.Singleton.Invoke(() => parameter6.OnlineParameter, DispatcherPriority.Normal);
                }

                throw OperationNotSupported(nameof(OnlineParameter));
            }

            set
            {
                IParameter6 parameter6 = InnerObject as IParameter6;

                if (parameter6 != null)
                {
                    ElreVia.Singleton.Invoke(() => parameter6.OnlineParameter = value, DispatcherPriority.Normal);
                    return;
                }

                throw OperationNotSupported(nameof(OnlineParameter));
            }
        }

       /// <summary>
       /// Read-only through IParameter10, and it is the only member that uses that interface.
       /// </summary>
       public string ParamType
       {
           get
           {
               IParameter10 parameter10 = InnerObject as IParameter10;

               if (parameter10 != null)
               {
                   return ElreVia.Singleton.Invoke(() => parameter10.ParamType, DispatcherPriority.Normal);
               }

               throw OperationNotSupported(nameof(ParamType));
           }
       }

        /// <summary>
        /// Both accessors need IParameter18, and no other member uses it.
        /// </summary>
        public bool PreparedValueAccess
        {
            get
            {
                IParameter18 parameter18 = InnerObject as IParameter18;

                if (parameter18 != null)
                {
                    return ElreVia.Singleton.Invoke(() => parameter18.PreparedValueAccess, DispatcherPriority.Normal);
                }

                throw OperationNotSupported(nameof(PreparedValueAccess));
            }

            set
            {
                IParameter18 parameter18 = InnerObject as IParameter18;

                if (parameter18 != null)
                {
                    ElreVia.Singleton.Invoke(() => parameter18.PreparedValueAccess = value, DispatcherPriority.Normal);
                    return;
                }

                throw OperationNotSupported(nameof(PreparedValueAccess));
            }
        }

        /// <summary>
        /// AlwaysMapping needs IParameter5, while AlwaysMappingMode below needs IParameter16. The
        /// two are checked separately, so one can be supported without the other.
        /// </summary>
        public bool AlwaysMapping
        {
            get
            {
                IParameter5 parameter5 = InnerObject as IParameter5;

                if (parameter5 != null)
                {
                    return ElreVia.Singleton.Invoke(() => parameter5.AlwaysMapping, DispatcherPriority.Normal);
                }

                throw OperationNotSupported(nameof(AlwaysMapping));
            }

            set
            {
                IParameter5 parameter5 = InnerObject as IParameter5;

                if (parameter5 != null)
                {
                    ElreVia.Singleton.Invoke(() => parameter5.AlwaysMapping = value, DispatcherPriority.Normal);
                    return;
                }

                throw OperationNotSupported(nameof(AlwaysMapping));
            }
        }

        /// <summary>
        /// Uses a pattern-matching type test instead of an as-cast plus null check, with the same
        /// behaviour. Values convert between CdsAlwaysMappingMode and AlwaysMappingMode by numeric
        /// cast in both directions, so a value undefined in one enum passes through as its integer.
        /// </summary>
        public CdsAlwaysMappingMode AlwaysMappingMode
        {
            get
            {
                if (InnerObject is IParameter16 parameter16)
                {
                    return ElreVia.Singleton.Invoke(() => (CdsAlwaysMappingMode)parameter16.AlwaysMappingMode, DispatcherPriority.Normal);
                }

                throw OperationNotSupported(nameof(AlwaysMappingMode));
            }

            set
            {
                if (InnerObject is IParameter16 parameter16)
                {
                    ElreVia.Singleton.Invoke(() => parameter16.AlwaysMappingMode = (AlwaysMappingMode)value, DispatcherPriority.Normal);
                    return;
                }

                throw OperationNotSupported(nameof(AlwaysMappingMode));

            }
        }

        /// <summary>
        /// Both accessors need IParameter15. It is the same interface as the read-only
        /// OnlineHelpUrl, so any object that can read that URL can also read and write this flag.
        /// </summary>
        public bool ConstantValue
        {
            get
            {
                IParameter15 parameter15 = InnerObject as IParameter15;

                if (parameter15 != null)
                {
                    return ElreVia.Singleton.Invoke(() => parameter15.ConstantValue, DispatcherPriority.Normal);
                }

                throw OperationNotSupported(nameof(ConstantValue));
            }

            set
            {
                IParameter15 parameter15 = InnerObject as IParameter15;

                if (parameter15 != null)
                {
                    ElreVia.Singleton.Invoke(() => parameter15.ConstantValue = value, DispatcherPriority.Normal);
                    return;
                }

                throw OperationNotSupported(nameof(ConstantValue));
            }
        }

        /// <summary>
        /// Both accessors need IParameter4, and no other member uses it.
        /// </summary>
        public bool CreateDownloadStructure
        {
            get
            {
                IParameter4 parameter4 = InnerObject as IParameter4;

                if (parameter4 != null)
                {
                    return ElreVia.Singleton.Invoke(() => parameter4.CreateDownloadStructure, DispatcherPriority.Normal);
                }

                throw OperationNotSupported(nameof(CreateDownloadStructure));
            }

            set
            {
                IParameter4 parameter4 = InnerObject as IParameter4;

                if (parameter4 != null)
                {
                    ElreVia.Singleton.Invoke(() => parameter4.CreateDownloadStructure = value, DispatcherPriority.Normal);
                    return;
                }

                throw OperationNotSupported(nameof(CreateDownloadStructure));
            }
        }

        /// <summary>
        /// Requires IParameter2, the same as SetParameterId. As with AlwaysMappingMode, values
        /// convert between CdsDiagType and the device DiagType by numeric cast.
        /// </summary>
        public CdsDiagType DiagType
        {
            get
            {
                if (InnerObject is IParameter2 parameter2)
                {
                    return ElreVia.Singleton.Invoke(() => (CdsDiagType)parameter2.DiagType, DispatcherPriority.Normal);
                }

                throw OperationNotSupported(nameof(DiagType));
            }

            set
            {
                if (InnerObject is IParameter2 parameter2)
                {
                    ElreVia.Singleton.Invoke(() => parameter2.DiagType = (DiagType)value, DispatcherPriority.Normal);
                    return;
                }

                throw OperationNotSupported(nameof(DiagType));
            }
        }

        /// <summary>
        /// IParameter20 is the highest extension level used here, and an object lacking it throws
        /// from both accessors.
        /// </summary>
        public bool DisableMapping
        {
            get
            {
                IParameter20 parameter20 = InnerObject as IParameter20;

                if (parameter20 != null)
                {
                    return ElreVia.Singleton.Invoke(() => parameter20.DisableMapping, DispatcherPriority.Normal);
                }

                throw OperationNotSupported(nameof(DisableMapping));
            }

            set
            {
                IParameter20 parameter20 = InnerObject as IParameter20;

                if (parameter20 != null)
                {
                    ElreVia.Singleton.Invoke(() => parameter20.DisableMapping = value, DispatcherPriority.Normal);
                    return;
                }

                throw OperationNotSupported(nameof(DisableMapping));
            }
        }

        /// <summary>
        /// Read-only through IParameter11. Unlike OnlineChangeEnabled on the same interface, it has
        /// no setter.
        /// </summary>
        public string DownloadedValue 
        { 
            get
            {
                IParameter11 parameter11 = InnerObject as IParameter11;

                if (parameter11 != null)
                {
                    return ElreVia.Singleton.Invoke(() => parameter11.DownloadedValue, DispatcherPriority.Normal);
                }

                throw OperationNotSupported(nameof(DownloadedValue));
            }
        }

        /// <summary>
        /// Both accessors need IParameter13, and the string is forwarded unchanged in either
        /// direction.
        /// </summary>
        public string DriverSpecific
        {
            get
            {
                IParameter13 parameter13 = InnerObject as IParameter13;

                if (parameter13 != null)
                {
                    return ElreVia.Singleton.Invoke(() => parameter13.DriverSpecific, DispatcherPriority.Normal);
                }

                throw OperationNotSupported(nameof(DriverSpecific));
            }

            set
            {
                IParameter13 parameter13 = InnerObject as IParameter13;

                if (parameter13 != null)
                {
                    ElreVia.Singleton.Invoke(() => parameter13.DriverSpecific = value, DispatcherPriority.Normal);
                    return;
                }

                throw OperationNotSupported(nameof(DriverSpecific));
            }
        }

        /// <summary>
        /// Both accessors need IParameter17, which only this property uses. The setter captures
        /// value and assigns it inside the delegate.
        /// </summary>
        public string FbInstanceVariable
        {
            get
            {
                IParameter17 parameter17 = InnerObject as IParameter17;
                if (parameter17 != null)
                {
                    return ElreVia.Singleton.Invoke(() => parameter17.FbInstanceVariable, DispatcherPriority.Normal);
                }

                throw OperationNotSupported(nameof(FbInstanceVariable));
            }

            set
            {
                IParameter17 parameter17 = InnerObject as IParameter17;

                if (parameter17 != null)
                {
                    ElreVia.Singleton.Invoke(() => parameter17.FbInstanceVariable = value, DispatcherPriority.Normal);
                    return;
                }

                throw OperationNotSupported(nameof(FbInstanceVariable));
            }
        }
    }
}
