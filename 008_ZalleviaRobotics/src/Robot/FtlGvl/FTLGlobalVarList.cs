/*
 * Defines the global variable list placed under a robot container, its unique-ID generator, and
 * the provider that gives editors its declaration text. A new list starts with a qualified-only
 * empty VAR_GLOBAL block in its declaration object. It also subscribes to every compile, handing
 * itself to the language model manager once its project object can be read. Only one list may sit
 * under a container; it cannot be renamed and accepts no children. The declaration object under
 * Interface is serialised and deep-copied with the list.
 */
using System;
using System.Collections.Generic;
using System.Text;
using _3S.ElreVia;
using _3S.ElreVia.Core;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.LanguageModel;
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.IECTextEditor;
using _3S.ElreVia.ObjectManagerUtilities;
using _3S.ElreVia.TextDocument;
using _3S.ElreVia.Utilities;
using _3S.ElreVia.VarDeclObject;
using Zallevia.Robotics.Resources;

namespace Zallevia.Robotics.Robot.FtlGvl
{
    /// <summary>
    /// Global variable list for storing robot variable mappings.
    /// </summary>
    [TypeGuid("2EFDCFB5-4B2A-4385-8D87-20CE60F0903C")]
    [StorageVersion("3.5.10.229")]
    public partial class FTLGlobalVarList : GenericObjectBase, IFTLGlobalVarList, IStructuredLanguageModelProvider
    {
        /// <summary>
        /// A static field used both as the name the container factory gives the list and in the
        /// provider's error text.
        /// </summary>
        public static string DefaultName = "FTLGvl";

        /// <summary>
        /// Initial declaration text: one qualified-only attribute above an empty global block, so
        /// any variable must be referenced through the list name.
        /// </summary>
        private static readonly string GvlDefaultInterface = $@"{{attribute '{CompileAttributes.ATTRIBUTE_QUALIFIED_ONLY}'}}
VAR_GLOBAL
END_VAR";

        private ITextVarDeclObject _interface;
        [DefaultSerialization("Interface")]
        [StorageVersion("3.5.10.229")]
        [DefaultDuplication(DuplicationMethod.Deep)]
        [StorageDefaultValue(null)] 
        public ITextVarDeclObject Interface
        {
            get => _interface;
            // Also sets the owner back-reference so the declaration object points at this list;
            // assigning null throws on that second step.
            set
            {
                _interface = value;
                _interface.OwnerObject = this;
            }
        }
        private LocalUniqueIdGenerator _localUniqueIdGenerator;

        public int VariablesCount => _robotVariableDeclarationVisitor.ValidVariableNames.Count;

        /// <summary>
        /// Looked up once and cached, with Guid.Empty meaning "not yet found"; it needs MetaObject,
        /// so it works only after the list is in a project.
        /// </summary>
        private Guid PlcDeviceObjectGuid
        {
            get
            {
                if (_plcDeviceObjectGuid != Guid.Empty)
                {
                    return _plcDeviceObjectGuid;
                }
                return _plcDeviceObjectGuid = Helper.ElreViaHelper.GetPlcDeviceObjectGuid(MetaObject.ProjectHandle, MetaObject.ObjectGuid).ObjectGuid;
            }
        }


        private Guid _plcDeviceObjectGuid = Guid.Empty;
        private readonly RobotVariableDeclarationVisitor _robotVariableDeclarationVisitor = new RobotVariableDeclarationVisitor();

        /// <summary>
        /// Initializes a new instance of <see cref="FTLGlobalVarList"/>.
        /// </summary>
        public FTLGlobalVarList()
        {
            // When the environment cannot supply a declaration object, the NullReferenceException
            // is swallowed, and the steps after it, including the compile subscription, do not
            // run.
            try
            {
                Interface = APEnvironment.CreateVarDeclObject;
                Interface.TextDocument.Text = GvlDefaultInterface;
                APEnvironment.LanguageModelMgr.BeforeCompile += LanguageModelMgrOnBeforeCompile;
            }
            catch (NullReferenceException)
            {
                // Do nothing...
            }
        }


        public override IUniqueIdGenerator UniqueIdGenerator
        {
            // Created on first request and reused afterwards.
            get { return _localUniqueIdGenerator ?? (_localUniqueIdGenerator = new LocalUniqueIdGenerator()); }
        }


        public override bool CanRename
        {
            get { return false; }
        }


        protected override bool IsValidParent(IObject parentObject)
        {
            return _IsValidParent(parentObject);
        }


        protected override bool IsValidChild(Type childObjectType)
        {
            return false;
        }


        private static bool _IsValidParent(IObject parentObject)
        {
            // Only a robot container can be the parent.
            return parentObject is IRobotContainerObject;
        }


        public override bool AcceptsParentObject(IObject parentObject)
        {
            return AcceptsParent(parentObject);
        }

        /// <summary>
        /// A fresh GUID is generated per new instance and persisted with the object.
        /// </summary>
        [DefaultSerialization("VarInfoGuid")]
        [StorageVersion("3.5.10.229")]
        [DefaultDuplication(DuplicationMethod.Deep)]
        [StorageDefaultValue(null)]
        public Guid VarInfoGuid = Guid.NewGuid();

        /// <summary>
        /// Rejects a second list: the parent must be a robot container that does not yet have an
        /// IFTLGlobalVarList child.
        /// </summary>
        public static bool AcceptsParent(IObject parentObject)
        {
            if (!_IsValidParent(parentObject))
            {
                return false;
            }
            return APEnvironment.ObjectMgrUtilities.GetChildObjectCount(parentObject, typeof(IFTLGlobalVarList)) == 0;
        }

        /// <summary>
        /// Runs for every compile in the environment, not just this project's, so it checks its own
        /// state first and swallows every exception rather than disturb the compile.
        /// </summary>
        private void LanguageModelMgrOnBeforeCompile(object sender, CompileEventArgs e)
        {
            //to suppress exceptions at ElreVia-exit
            if (MetaObject == null || MetaObject.ObjectGuid == Guid.Empty)
            {
                return;
            }
            try
            {
                //project not ready:
                if (APEnvironment.ObjectMgr.ExistsObject(MetaObject.ProjectHandle, MetaObject.ObjectGuid) &&
                    APEnvironment.ObjectMgr.GetObjectToRead(MetaObject.ProjectHandle, MetaObject.ObjectGuid) == null)
                {
                    // The object exists but cannot yet be read, so pushing a model now is skipped.
                    return;
                }
                APEnvironment.LanguageModelMgr.PutLanguageModel(this, false);
            }
            catch (InvalidProjectHandleException)
            {
                // ignore it
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Emits attribute lines, a count variable, one VAR_INFO per name and an array listing
        /// them. For names a and b it writes "via : __SYSTEM.VAR_INFO := __VARINFO(&lt;list
        /// name&gt;.a);" and the same for b, then "ARRAY[0..1]" holding via and vib. Without a
        /// MetaObject it returns an empty string.
        /// </summary>
        private string GetVarInfoSnippet(IList<string> variableNames)
        {
            if (MetaObject == null)
            {
                return "";
            }
            var builder = new StringBuilder();

            builder.AppendLine($"{{attribute '{CompileAttributes.ATTRIBUTE_GLOBAL_INIT_SLOT}' := '80000'}}");
            builder.AppendLine($"{{attribute '{CompileAttributes.ATTRIBUTE_QUALIFIED_ONLY}'}}");
            builder.AppendLine($"{{attribute '{CompileAttributes.ATTRIBUTE_LINK_ALWAYS}'}}");
            builder.AppendLine("VAR_GLOBAL");
            builder.AppendFormat($"{LangModelNamingConstants.VarInfo_VariablesCountVarName} : UDINT := {variableNames.Count};\n");

            foreach (var variableName in variableNames)
            {
                builder.AppendFormat($"vi{variableName} : __SYSTEM.VAR_INFO := __VARINFO({MetaObject.Name}.{variableName});\n");
            }

            // Gives the upper bound as count minus one, held at 0 for an empty list so the range
            // never becomes 0..-1.
            var high = variableNames.Count == 0 ? 0 : variableNames.Count - 1;

            builder.AppendFormat($"{LangModelNamingConstants.VarInfo_VariablesArrayVarName} : ARRAY[0..{high}] OF __SYSTEM.VAR_INFO := [\n");
            foreach (var variableName in variableNames)
            {
                // Every element except the last gets a trailing comma, so the initializer list
                // stays well formed.
                var isLast = (variableNames.IndexOf(variableName) == variableNames.Count - 1);
                builder.AppendFormat($"\tvi{variableName}{(isLast ? "" : ",")}\n");
            }
            builder.AppendLine("];");
            builder.AppendLine("END_VAR");
            return builder.ToString();
        }

        public string GetLanguageModel()
        {
            return GetVarInfoSnippet(GetValidVariableNames());
        }
    }

    /// <summary>
    /// Dummy implemenation for <see cref="IUniqueIdGenerator"/> necessary as a null is not allowed.
    /// </summary>
    class LocalUniqueIdGenerator : DefaultUniqueIdGenerator, IUniqueIdGenerator
    {
        /// <summary>
        /// Each explicit member forwards unchanged to the DefaultUniqueIdGenerator member of the
        /// same name.
        /// </summary>
        void IUniqueIdGenerator.Reset()
        {
            base.Reset();
        }


        long IUniqueIdGenerator.GetNext(bool bMarkAsUsed)
        {
            return base.GetNext(bMarkAsUsed);
        }


        void IUniqueIdGenerator.Use(long nId)
        {
            base.Use(nId);
        }


        bool IUniqueIdGenerator.IsUsed(long nId)
        {
            return base.IsUsed(nId);
        }


        void IUniqueIdGenerator.RestoreFromString(string st)
        {
            base.RestoreFromString(st);
        }


        string IUniqueIdGenerator.StoreToString()
        {
            return base.StoreToString();
        }
    }

    internal class FTLGlobalVarListDocumentProvider : ITextDocumentProvider
    {
        /// <summary>
        /// Returns the declaration document of a list that has an Interface; any other object, or a
        /// list whose construction left Interface unset, gets an ArgumentException.
        /// </summary>
        public ITextDocument GetTextDocument(IObject obj)
        {
            IFTLGlobalVarList gvl = obj as IFTLGlobalVarList;
            if (gvl?.Interface != null)
                return gvl.Interface.TextDocument;
            throw new ArgumentException($"{Resources.Resources.Error_FailedToCreateObject_Message}: '{FTLGlobalVarList.DefaultName}'");
        }
    }
}
