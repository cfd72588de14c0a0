/*
 * Collects metadata about plug-in and interface assemblies inside a separate application domain
 * and writes it as indented XML to a caller-given file. Each public Dump method hooks the domain's
 * resolve and load events to a private resolver that probes a base directory, GAC-style search
 * folders and the private bin path. It loads the target assemblies and then walks their
 * dependencies: references without a public key token become interface components, and
 * strong-named non-framework references become GAC components. The public Dump methods remove the
 * handlers in finally blocks. Type information, checksums, related files, license resources, log
 * entries and failed dependencies are emitted through shared dictionaries that the private helpers
 * fill in a fixed order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Metadata;
using System.Reflection.PortableExecutable;
using System.Runtime;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Cryptography;
using System.Security.Permissions;
using System.Security.Policy;
using System.Text;
using System.Xml;

namespace _3S.ElreVia.Utilities {

    /// <summary>
    /// Domain manager that prepares the new domain from the command line and then offers the dump
    /// entry points. Its two instance dictionaries persist across calls, so assemblies loaded by
    /// one dump stay visible to resolution in later dumps within the same domain.
    /// </summary>
    public class InstallerAppDomainManager : AppDomainManager {

        /// <summary>
        /// Simple type name compared against the type references of assembly-level attributes when
        /// GAC candidates are screened in DumpSinglePlugInInfo.
        /// </summary>
        private const string DefaultDllImportSearchPathsAttribute = "DefaultDllImportSearchPathsAttribute";

        /// <summary>
        /// Runs while the domain is created. A CommandLine without any subjects ends the whole
        /// process with exit code 1 before any setup is applied.
        /// </summary>
        public override void InitializeNewDomain(AppDomainSetup appDomainInfo) {

            // Subjects[0] must be a file path, because only its directory is used below as both
            // the application base and the private bin path.
            CommandLine stCmds = new CommandLine();

            if (stCmds.Subjects == null || stCmds.Subjects.Length < 1) {
                // The first subject is expected to be the main assembly (plugin)
                Environment.Exit(1);
                return;
            }

            // prepare the new appdomain created by the installer for
            // being able to load the plugin and use reflection on single type information
            appDomainInfo.ApplicationBase = System.IO.Path.GetDirectoryName(stCmds.Subjects[0]);
            // Together with the probe flag below, this makes binding look only in the private bin
            // path and honour no binding redirects, so the loader sees exactly the plug-in's
            // folder.
            appDomainInfo.DisallowApplicationBaseProbing = true;
            appDomainInfo.DisallowBindingRedirects = true;
            appDomainInfo.PrivateBinPath = System.IO.Path.GetDirectoryName(stCmds.Subjects[0]);
            // Any non-null value here excludes the application base from private-bin probing; the
            // path itself matches the base anyway.
            appDomainInfo.PrivateBinPathProbe = "excludeAppBase";
        }

        /// <summary>
        /// Full name to assembly map for normal loads, filled by OnAssemblyLoad and read first by
        /// the resolver's OnAssemblyResolve, so a dependency already loaded once is handed back
        /// without touching the disk again.
        /// </summary>
        internal readonly Dictionary<string, Assembly> _loadedAssemblies = new Dictionary<string, Assembly>();
        /// <summary>
        /// Same cache for reflection-only loads, which the runtime keeps apart from normal loads;
        /// OnReflectionOnlyAssemblyResolve consults only this one.
        /// </summary>
        internal readonly Dictionary<string, Assembly> _loadedReflectionAssemblies = new Dictionary<string, Assembly>();


        // Class for resolving missing assembly dependencies always by loading files from a base directory.
        private class AssemblyReferenceResolver {

            /// <summary>
            /// Extra search folders passed on to CreateProbingPaths; they may be null, in which
            /// case only the fixed candidate paths are probed.
            /// </summary>
            private readonly string[] _gacSearchPaths;
            private readonly Dictionary<string, Assembly> _loadedAssemblies;
            /// <summary>
            /// Both dictionaries are the manager's own instances passed in by reference, so entries
            /// added by OnAssemblyLoad become visible here immediately.
            /// </summary>
            private Dictionary<string, Assembly> _loadedReflectionAssemblies;

            // When set, a lower requested version may be satisfied by a higher version found while probing.
            private bool _deferred;

            /// <summary>
            /// Directory that probing starts from. It is null until the caller sets it, and while
            /// it is null the probing-path step is skipped and only the fallbacks run.
            /// </summary>
            internal string BaseDir;

            /// <summary>
            /// The flag is set only by DumpPlugInInfoBundle; the single-assembly dumps use strict
            /// name matching.
            /// </summary>
            internal AssemblyReferenceResolver(string[] gacSearchPathes, Dictionary<string, Assembly> loadedAssemblies, Dictionary<string, Assembly> loadedReflectionAssemblies, bool isDeferred = false) {
                _gacSearchPaths = gacSearchPathes;
                _loadedAssemblies = loadedAssemblies;
                _loadedReflectionAssemblies = loadedReflectionAssemblies;
                _deferred = isDeferred;
            }


            /// <summary>
            /// Handler for normal binding failures. Order: cache by exact full name, then every
            /// probing path under BaseDir, then the private bin path, then the folder of the
            /// requesting assembly. Returning null lets the runtime report the failure.
            /// </summary>
            internal Assembly OnAssemblyResolve(object sender, ResolveEventArgs args) {
                
                Assembly asm;
                // The cache key is the exact requested display name, so a request that differs in
                // version, culture or token misses and falls through to probing.
                _loadedAssemblies.TryGetValue(args.Name, out asm);
                if (asm != null)
                    return asm;

                if (BaseDir != null) {
                    // Each path is loaded with LoadFile and compared afterwards; a file whose full
                    // name differs is not returned (except in deferred mode) and probing
                    // continues.
                    foreach (string path in InstallerAppDomainManager.CreateProbingPaths(BaseDir, new AssemblyName(args.Name), _gacSearchPaths)) {
                        try {
                            if (AuthFile.Exists(path)) {
                                Assembly selection = Assembly.LoadFile(path);
                                if (selection.FullName == args.Name)
                                    return selection;
                                if (_deferred) {
                                    // accept a higher version of the same assembly than the requested one
                                    string[] samePartOfPathPlusVersion = args.Name.Split(',');
                                    // A name without a comma makes the index 1 access throw; the
                                    // empty catch below swallows it and the next path is tried.
                                    if (selection.FullName.StartsWith(samePartOfPathPlusVersion[0] + ",") // the part without version
                                        && samePartOfPathPlusVersion[1].StartsWith(" Version=")
                                        && new Version(samePartOfPathPlusVersion[1].Substring(" Version=".Length)) < AssemblyName.GetAssemblyName(path).Version)
                                        return selection;
                                }
                            }
                        } catch {
                        }
                    }
                }

                // fall back to the private bin path
                try {
                    // The private bin path was set from the first subject in InitializeNewDomain.
                    // If it is null, Path.Combine throws and the empty catch moves on to the next
                    // fallback.
                    String currPath = AppDomain.CurrentDomain.SetupInformation.PrivateBinPath;
                    // Only the simple name is kept, so this fallback loads whatever Foo.dll is
                    // there, without checking version or token.
                    string dllName = args.Name.Split(',')[0] + ".dll";
                    string filePath = Path.Combine(currPath, dllName);
                    if (AuthFile.Exists(filePath))
                        return Assembly.LoadFile(filePath);
                } catch {
                }
                // fall back to the directory of the requesting assembly
                try {
                    // RequestingAssembly can be null, for example when the request does not come
                    // from another assembly; the resulting exception is swallowed and null is
                    // returned.
                    var currPath = Path.GetDirectoryName(args.RequestingAssembly.Location);
                    string dllName = args.Name.Split(',')[0] + ".dll";
                    string filePath = Path.Combine(currPath, dllName);
                    if (AuthFile.Exists(filePath))
                        return Assembly.LoadFile(filePath);
                } catch {
                }

                return null;
            }
            /// <summary>
            /// Reflection-only counterpart. It tries the private bin path before BaseDir probing,
            /// never accepts a different version from the probed paths, and finally asks the
            /// runtime by full name through ReflectionOnlyLoad.
            /// </summary>
            internal Assembly OnReflectionOnlyAssemblyResolve(object sender, ResolveEventArgs args) {
                Assembly asm;
                _loadedReflectionAssemblies.TryGetValue(args.Name, out asm);
                if (asm != null)
                    return asm;

                // fall back to the private bin path
                try {
                    var currPath = AppDomain.CurrentDomain.SetupInformation.PrivateBinPath;
                    string dllName = args.Name.Split(',')[0] + ".dll";
                    string filePath = Path.Combine(currPath, dllName);
                    if (AuthFile.Exists(filePath))
                        return Assembly.ReflectionOnlyLoadFrom(filePath);
                } catch {
                }

                // add common folder 
                if (BaseDir != null) {
                    foreach (string path in InstallerAppDomainManager.CreateProbingPaths(BaseDir, new AssemblyName(args.Name), _gacSearchPaths)) {
                        try {
                            if (AuthFile.Exists(path)) {
                                Assembly selection = Assembly.ReflectionOnlyLoadFrom(path);
                                if (selection.FullName == args.Name)
                                    return selection;
                            }
                        } catch {
                        }
                    }
                }

                try {
                    // Last resort for names not found on disk near the plug-in, which covers
                    // assemblies the runtime can locate by identity alone.
                    return Assembly.ReflectionOnlyLoad(args.Name);
                } catch {
                }

                return null;
            }
        }

        // Returns true if and only if the interface information was successfully gathered.
        // On failure the reason is written to the exception file.
        public bool DumpInterfaceChecksums(string stInterfacePath, string stCommonFolder, string stOutputFile, string stExceptionFile, string[] gacSearchPath) {
            // Strict resolver; no version substitution is allowed while checksums of an interface
            // assembly are gathered.
            AssemblyReferenceResolver resolver = new AssemblyReferenceResolver(gacSearchPath, _loadedAssemblies, _loadedReflectionAssemblies);

            try {
                // Handlers are attached before the load so that dependencies pulled in during
                // LoadFrom and GetTypes go through the resolver and every load lands in the
                // caches.
                AppDomain.CurrentDomain.AssemblyResolve += resolver.OnAssemblyResolve;
                AppDomain.CurrentDomain.ReflectionOnlyAssemblyResolve += resolver.OnReflectionOnlyAssemblyResolve;
                AppDomain.CurrentDomain.AssemblyLoad += OnAssemblyLoad;

                Assembly interfaceAssembly = Assembly.LoadFrom(stInterfacePath);
                // BaseDir is only known after the load, so dependencies resolved during LoadFrom
                // itself skip the probing step.
                resolver.BaseDir = Path.GetDirectoryName(interfaceAssembly.Location);

                using (var constrainedStream = AuthFile.OpenWrite(stOutputFile)) {
                    // A null encoding makes XmlTextWriter fall back to its UTF-8 default.
                    using (var xmlWriter = new XmlTextWriter(constrainedStream, null)) {
                        xmlWriter.Formatting = System.Xml.Formatting.Indented;
                        xmlWriter.WriteStartElement("InterfaceInformation");

                        if (interfaceAssembly != null) {
                            xmlWriter.WriteElementString("AssemblyName", interfaceAssembly.FullName);

                            xmlWriter.WriteElementString("CodeBase", interfaceAssembly.Location);

                            AssemblyName assemblyName = AssemblyName.GetAssemblyName(interfaceAssembly.Location);
                            xmlWriter.WriteElementString("ProcessorArchitecture", assemblyName.ProcessorArchitecture.ToString());

                            xmlWriter.WriteElementString("RuntimeVersion", interfaceAssembly.ImageRuntimeVersion);

                            // Each type is written with the interface-component flag, so every
                            // type gets an entry and released interfaces, delegates, classes and
                            // enums get checksums or member lists.
                            xmlWriter.WriteStartElement("TypeInfos");
                            // GetTypes throws ReflectionTypeLoadException when any type cannot be
                            // loaded; that ends the dump through the general catch and
                            // GetExceptionText lists every loader exception.
                            foreach (Type type in interfaceAssembly.GetTypes()) {
                                DumpTypeInfo(type, true, false, xmlWriter);
                            }
                            xmlWriter.WriteEndElement();
                        }

                        xmlWriter.WriteEndElement();
                    }
                }
                return true;

            } catch (BadImageFormatException ex) {
                // Handle this case special so that the installer/integrator knows that this assembly does not need to be packaged.
                using (var constrainedStream = AuthFile.OpenWrite(stExceptionFile)) {
                    using (StreamWriter sw = new StreamWriter(constrainedStream)) {
                        // The literal marker BIFE| is placed in front so a reader of the exception
                        // file can tell this exception type apart from all others.
                        sw.Write("BIFE|" + GetExceptionText(ex));
                    }
                }
                return false;
            } catch (Exception ex) {
                using (var constrainedStream = AuthFile.OpenWrite(stExceptionFile)) {
                    using (StreamWriter sw = new StreamWriter(constrainedStream)) {
                        sw.Write(GetExceptionText(ex));
                    }
                }
                return false;
            } finally {
                // Handlers are removed even on failure, so a later dump does not run two resolvers
                // with different base directories.
                AppDomain.CurrentDomain.AssemblyResolve -= resolver.OnAssemblyResolve;
                AppDomain.CurrentDomain.ReflectionOnlyAssemblyResolve -= resolver.OnReflectionOnlyAssemblyResolve;
                AppDomain.CurrentDomain.AssemblyLoad -= OnAssemblyLoad;
            }
        }

        /// <summary>
        /// Flattens an exception chain into text. Each inner level adds "--" to the indent, and the
        /// loader exceptions of a ReflectionTypeLoadException are listed under it with "-&gt;".
        /// Example: outer "A" with inner "B" gives "A", newline, "--B"; trailing line breaks are
        /// trimmed.
        /// </summary>
        private static string GetExceptionText(Exception ex) {
            var text = new LStringBuilder();
            string indent = "";
            do {
                text.Append(indent);
                text.AppendLine(ex.Message);
                ReflectionTypeLoadException reflectionTypeLoadException = ex as ReflectionTypeLoadException;
                if (reflectionTypeLoadException != null) {
                    foreach (Exception loaderException in reflectionTypeLoadException.LoaderExceptions) {
                        text.Append(indent);
                        text.Append("->");
                        text.AppendLine(loaderException.Message);
                    }
                }
                ex = ex.InnerException;
                indent += "--";
            } while (ex != null);
            return text.ToString().TrimEnd();
        }

        /// <summary>
        /// Keeps both caches current for every assembly loaded while the handler is attached, keyed
        /// by full name. A later load with the same full name replaces the earlier entry.
        /// </summary>
        private void OnAssemblyLoad(object sender, AssemblyLoadEventArgs args) {
            if (args.LoadedAssembly.ReflectionOnly) {
                _loadedReflectionAssemblies[args.LoadedAssembly.FullName] = args.LoadedAssembly;
                return;
            }
            _loadedAssemblies[args.LoadedAssembly.FullName] = args.LoadedAssembly;
        }

        /// <summary>
        /// Single plug-in variant: loads one file, points probing at its folder and writes a
        /// PlugInInformation document. Returns true on success; on any exception it writes the
        /// exception file and returns false, with BadImageFormatException marked separately.
        /// </summary>
        public bool DumpPlugInInfo(string stPlugInPath, string stCommonFolder, string stOutputFile, string stExceptionFile, string[] gacSearchPath, bool bDisableReferenceChecks = false, bool includeTypeInfos = true) {
            AssemblyReferenceResolver resolver = new AssemblyReferenceResolver(gacSearchPath, _loadedAssemblies, _loadedReflectionAssemblies);

            try {
                AppDomain.CurrentDomain.AssemblyResolve += resolver.OnAssemblyResolve;
                AppDomain.CurrentDomain.ReflectionOnlyAssemblyResolve += resolver.OnReflectionOnlyAssemblyResolve;
                AppDomain.CurrentDomain.AssemblyLoad += OnAssemblyLoad;

                // LoadFrom happens after the handlers are attached so dependency loads during it
                // are cached.
                Assembly plugIn = Assembly.LoadFrom(stPlugInPath);
                resolver.BaseDir = Path.GetDirectoryName(plugIn.Location);

                using (var constrainedStream = AuthFile.OpenWrite(stOutputFile)) {
                    using (var xmlWriter = new XmlTextWriter(constrainedStream, null)) {
                        xmlWriter.Formatting = System.Xml.Formatting.Indented;

                        // Resolves to the private static overload that does the actual XML work;
                        // this instance method only manages handlers, files and errors.
                        DumpPlugInInfo(plugIn, xmlWriter, gacSearchPath, bDisableReferenceChecks, includeTypeInfos);
                    }
                }
                return true;

            } catch (BadImageFormatException ex) {
                // Handle this case special so that the installer/integrator knows that this assembly does not need to be packaged.
                using (var constrainedStream = AuthFile.OpenWrite(stExceptionFile)) {
                    using (StreamWriter sw = new StreamWriter(constrainedStream)) {
                        sw.Write("BIFE|" + GetExceptionText(ex));
                    }
                }
                return false;
            } catch (Exception ex) {
                using (var constrainedStream = AuthFile.OpenWrite(stExceptionFile)) {
                    using (StreamWriter sw = new StreamWriter(constrainedStream)) {
                        sw.Write(GetExceptionText(ex));
                    }
                }
                return false;
            } finally {
                AppDomain.CurrentDomain.AssemblyResolve -= resolver.OnAssemblyResolve;
                AppDomain.CurrentDomain.ReflectionOnlyAssemblyResolve -= resolver.OnReflectionOnlyAssemblyResolve;
                AppDomain.CurrentDomain.AssemblyLoad -= OnAssemblyLoad;
            }
        }

        /// <summary>
        /// Dumps an info file about a collection of plug-in 
        /// assemblies and their interface assembly dependencies.
        /// </summary>
        /// <param name="assemblyFiles">
        /// Paths to the plug-in assemblies that shall be processed.
        /// </param>
        /// <param name="commonFolder">
        /// A common folder used as base directory for resolving dependencies.
        /// </param>
        /// <param name="outputFile">
        /// A path to an output file which meta information can be written to.
        /// </param>
        /// <param name="exceptionFile">
        /// A file path which errors occuring during processing can be written to.
        /// </param>
        /// <param name="gacSearchPath">
        /// Search paths for resolving dependencies against the GAC.
        /// </param>
        /// <param name="disableReferenceChecks">
        /// Whether reference check problems are disabled.
        /// </param>
        public void DumpPlugInInfoBundle(IEnumerable<string> assemblyFiles, string commonFolder, string outputFile, string exceptionFile, string[] gacSearchPath, bool disableReferenceChecks = false, bool includeTypeInfos = true) {

            // Bundle processing accepts a newer version of a dependency than the referenced one,
            // and probes from the common folder from the start instead of a plug-in folder.
            var resolver = new AssemblyReferenceResolver(gacSearchPath, _loadedAssemblies, _loadedReflectionAssemblies, isDeferred: true);
            resolver.BaseDir = commonFolder;

            // Assemblies that could not be loaded are reported and skipped.
            var stInvalidInputs = new Dictionary<string, Exception>();

            // Unlike the single dumps, there is no catch here: errors while writing the output
            // propagate to the caller after the handlers have been removed.
            try {
                AppDomain.CurrentDomain.AssemblyResolve += resolver.OnAssemblyResolve;
                AppDomain.CurrentDomain.ReflectionOnlyAssemblyResolve += resolver.OnReflectionOnlyAssemblyResolve;
                AppDomain.CurrentDomain.AssemblyLoad += OnAssemblyLoad;

                IList<Assembly> assemblies = new List<Assembly>();
                foreach (var stAssembly in assemblyFiles) {
                    try {
                        // A file that fails to load is recorded and left out, so the bundle still
                        // describes all other plug-ins.
                        var loadedAssembly = Assembly.LoadFile(stAssembly);
                        assemblies.Add(loadedAssembly);
                    } catch (Exception e) {
                        stInvalidInputs[stAssembly] = e;
                    }
                }

                using (var constrainedStream = AuthFile.OpenWrite(outputFile)) {
                    using (var xmlWriter = new XmlTextWriter(constrainedStream, null)) {
                        xmlWriter.Formatting = System.Xml.Formatting.Indented;
                        DumpPlugInInfoBundle(assemblies, xmlWriter, gacSearchPath, disableReferenceChecks, includeTypeInfos);
                    }
                }
            } finally {
                AppDomain.CurrentDomain.AssemblyResolve -= resolver.OnAssemblyResolve;
                AppDomain.CurrentDomain.ReflectionOnlyAssemblyResolve -= resolver.OnReflectionOnlyAssemblyResolve;
                AppDomain.CurrentDomain.AssemblyLoad -= OnAssemblyLoad;
            }

            // The exception file is written only when at least one input failed, one record per
            // input as "path:text" or "path:BIFE|text". GetExceptionText can produce several
            // lines, so a record may span more than one line.
            if (stInvalidInputs.Any()) {
                using (var constrainedStream = AuthFile.OpenWrite(exceptionFile)) {
                    using (var sWriter = new StreamWriter(constrainedStream)) {
                        foreach (var stInvalidInput in stInvalidInputs) {
                            string exceptionText;
                            if (stInvalidInput.Value is BadImageFormatException) {
                                exceptionText = string.Format("{0}:BIFE|{1}", stInvalidInput.Key, GetExceptionText(stInvalidInput.Value));
                            } else {
                                exceptionText = string.Format("{0}:{1}", stInvalidInput.Key, GetExceptionText(stInvalidInput.Value));
                            }
                            sWriter.WriteLine(exceptionText);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds one PlugInInformation element. The shared collections are filled by
        /// DumpSinglePlugInInfo first; the later sections read them, and the log and
        /// failed-dependency sections come last so they also contain problems raised while dumping
        /// interface components.
        /// </summary>
        private static void DumpPlugInInfo(Assembly assembly, XmlWriter writer, string[] gacSearchPath, bool disableReferenceChecks, bool includeTypeInfos) {

            var stInterfaceComponents = new Dictionary<AssemblyName, Assembly>(new AssemblyNameEqualityComparer());
            var stGacComponents = new Dictionary<AssemblyName, Assembly>(new AssemblyNameEqualityComparer());
            // The flag is handed to LogEntryList, which receives every reference-check problem
            // reported below.
            var logEntries = new LogEntryList(disableReferenceChecks);
            var failedDependencies = new Dictionary<string, string>();
            // Full names that were not found by probing but did load by name;
            // DumpFailedDependencies marks them with FoundInGac.
            var failedButFoundInGac = new HashSet<string>();

            writer.WriteStartElement("PlugInInformation");
            DumpSinglePlugInInfo(assembly, writer, gacSearchPath, includeTypeInfos, stInterfaceComponents, stGacComponents, logEntries, failedDependencies, failedButFoundInGac);
            DumpInterfaceComponents(writer, stInterfaceComponents, includeTypeInfos, logEntries, failedDependencies);
            DumpGacComponents(writer, stGacComponents, logEntries);
            DumpDependentLicenseAgreementResourceInfos(writer, stInterfaceComponents, stGacComponents);
            DumpLogEntries(writer, logEntries);
            DumpFailedDependencies(writer, failedDependencies, failedButFoundInGac);
            writer.WriteEndElement();

        }

        /// <summary>
        /// Same sequence for several plug-ins. Because the collections are shared, a dependency
        /// used by several plug-ins appears once under InterfaceComponents or GacComponents, and
        /// later plug-ins skip dependencies already collected.
        /// </summary>
        private static void DumpPlugInInfoBundle(IEnumerable<Assembly> assemblies, XmlWriter writer, string[] gacSearchPath, bool disableReferenceChecks, bool includeTypeInfos) {

            var stInterfaceComponents = new Dictionary<AssemblyName, Assembly>(new AssemblyNameEqualityComparer());
            var stGacComponents = new Dictionary<AssemblyName, Assembly>(new AssemblyNameEqualityComparer());
            var logEntries = new LogEntryList(disableReferenceChecks);
            var failedDependencies = new Dictionary<string, string>();
            var failedButFoundInGac = new HashSet<string>();

            writer.WriteStartElement("PlugInInformationBundle");
            writer.WriteStartElement("PlugInComponents");
            foreach (var assembly in assemblies) {
                writer.WriteStartElement("PlugInInformation");
                DumpSinglePlugInInfo(assembly, writer, gacSearchPath, includeTypeInfos, stInterfaceComponents, stGacComponents, logEntries, failedDependencies, failedButFoundInGac);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
            DumpInterfaceComponents(writer, stInterfaceComponents, includeTypeInfos, logEntries, failedDependencies);
            DumpGacComponents(writer, stGacComponents, logEntries);
            DumpDependentLicenseAgreementResourceInfos(writer, stInterfaceComponents, stGacComponents);
            DumpLogEntries(writer, logEntries);
            DumpFailedDependencies(writer, failedDependencies, failedButFoundInGac);
            writer.WriteEndElement();

        }

        /// <summary>
        /// Writes one InterfaceComponent per collected assembly, with type information for the
        /// types it defines and for the types it forwards elsewhere. Failures for single types are
        /// logged and recorded without stopping the remaining types or assemblies.
        /// </summary>
        private static void DumpInterfaceComponents(XmlWriter writer, Dictionary<AssemblyName, Assembly> itfAssemblies, bool includeTypeInfos, LogEntryList logEntries, Dictionary<string, string> failedDependencies)
        {
            writer.WriteStartElement("InterfaceComponents");
            foreach (KeyValuePair<AssemblyName, Assembly> kvp in itfAssemblies) {

                var stForwardedTypeNames = new string[0];

                // Forwarders are read from the file's metadata tables, because GetTypes returns
                // only types defined in the assembly and does not list forwarded ones.
                using (AuthFileStream aaFs = AuthFile.OpenRead(kvp.Value.Location))
                using (var aaPEReader = new PEReader(aaFs)) {
                    var metadata = aaPEReader.GetMetadataReader();
                    stForwardedTypeNames = metadata.ExportedTypes
                        .Select(typeHandle => metadata.GetExportedType(typeHandle))
                        .Where(exportedType => exportedType.IsForwarder)
                        .Select(exportedType => GetNameOfExportedType(exportedType, metadata))
                        .ToArray();
                }

                // Each forwarded name is looked up in every collected interface assembly and the
                // first hit wins. Names that none of them defines are dropped silently. The query
                // is lazy and only runs inside the try block below.
                var forwardedTypes = stForwardedTypeNames
                    .Select(forwardedTypeName => itfAssemblies.Select(kvp2 => kvp2.Value)
                        .Select(asm => asm.GetType(forwardedTypeName, false))
                            .FirstOrDefault(type => type != null))
                                .Where(type => type != null);

                writer.WriteStartElement("InterfaceComponent");
                writer.WriteElementString("Name", kvp.Key.FullName);
                writer.WriteElementString("Codebase", kvp.Value.Location);
                writer.WriteElementString("RuntimeVersion", kvp.Value.ImageRuntimeVersion);
                if (includeTypeInfos) {
                    writer.WriteStartElement("TypeInfos");
                    try {
                        // Dump type information of types *contained* in this assembly.
                        foreach (Type type in kvp.Value.GetTypes()) {
                            try {
                                // On a checksum failure DumpTypeInfo closes its own
                                // TypeInformation element before rethrowing, so the writer stays
                                // balanced and the loop can continue with the next type.
                                DumpTypeInfo(type, true, false, writer);
                            } catch (Exception ex) {
                                logEntries.AddError(string.Format("Exception while dumping type info of type '{0}': '{1}'", type.AssemblyQualifiedName, ex.Message));
                                // A type failure marks the whole containing assembly as a failed
                                // dependency; a later failure in the same assembly overwrites the
                                // cause.
                                failedDependencies[kvp.Key.FullName] = ex.Message;
                            }
                        }

                        // Dump type information of types *forwarded from* this assembly.
                        foreach (Type forwardedType in forwardedTypes) {
                            try {
                                DumpTypeInfo(forwardedType, true, true, writer);
                            } catch (Exception ex) {
                                logEntries.AddError(string.Format("Exception while dumping (forwarded) type info of type '{0}': '{1}'", forwardedType.AssemblyQualifiedName, ex.Message));
                                // For forwarded types the failure is recorded under the assembly
                                // that actually defines the type, not under the forwarding one.
                                failedDependencies[forwardedType.Assembly.FullName] = ex.Message;
                            }
                        }
                    } catch (Exception ex) {
                        var message = GetExceptionText(ex);
                        logEntries.AddError(string.Format("Exception while dumping type info of assembly '{0}': '{1}'", kvp.Key.FullName, message));
                        failedDependencies[kvp.Key.FullName] = message;
                    }
                    writer.WriteEndElement();
                }
                // The flag false skips the attribute-declared additional files; only modules,
                // linked resources and satellite assemblies are listed for dependencies.
                PrintRelatedFiles(writer, kvp.Value, logEntries, false);
                writer.WriteEndElement();
            }

            writer.WriteEndElement();
        }

        /// <summary>
        /// GAC components get only their name, location and related files; no type information is
        /// written for them.
        /// </summary>
        private static void DumpGacComponents(XmlWriter writer, Dictionary<AssemblyName, Assembly> gacAssemblies, LogEntryList logEntries)
        {
            writer.WriteStartElement("GacComponents");
            foreach (KeyValuePair<AssemblyName, Assembly> kvp in gacAssemblies) {
                writer.WriteStartElement("GacComponent");
                writer.WriteElementString("Name", kvp.Key.FullName);
                writer.WriteElementString("Codebase", kvp.Value.Location);
                PrintRelatedFiles(writer, kvp.Value, logEntries, false);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// GAC components come first, then interface components. Only assemblies that name a
        /// license resource produce an element.
        /// </summary>
        private static void DumpDependentLicenseAgreementResourceInfos(XmlWriter writer, Dictionary<AssemblyName, Assembly> itfAssemblies, Dictionary<AssemblyName, Assembly> gacAssemblies) 
        {
            writer.WriteStartElement("DependentLicenseAgreementResourceInfos");
            foreach (KeyValuePair<AssemblyName, Assembly> kvp in gacAssemblies.Concat(itfAssemblies)) {
                Assembly assembly = kvp.Value;
                // The overload working on CustomAttributeData is used because GAC components may
                // come from reflection-only loads, where GetCustomAttributes throws and only
                // attribute data can be read.
                var stResourceName = FindLicenseAgreementResourceName(assembly);
                if (!String.IsNullOrEmpty(stResourceName)) {
                    writer.WriteStartElement("LicenseAgreementResourceInfo");
                    writer.WriteAttributeString("AssemblyName", assembly.FullName);
                    writer.WriteAttributeString("LicenseAgreementResourceName", stResourceName);
                    writer.WriteEndElement();
                }
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Each entry becomes a LogEntry element whose type attribute is the entry type's ToString
        /// text and whose content is the message.
        /// </summary>
        private static void DumpLogEntries(XmlWriter writer, LogEntryList logEntries) 
        {
            writer.WriteStartElement("LogEntries");
            foreach (LogEntry entry in logEntries) {
                writer.WriteStartElement("LogEntry");
                writer.WriteAttributeString("type", entry.Type.ToString());
                writer.WriteString(entry.Text);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// FoundInGac is written as the bool's ToString text, "True" or "False".
        /// </summary>
        private static void DumpFailedDependencies(XmlWriter writer, Dictionary<string, string> failedDependencies, HashSet<string> failedButFoundInGac) 
        {
            writer.WriteStartElement("FailedDependencies");
            foreach (KeyValuePair<string, string> kvp in failedDependencies) {
                writer.WriteStartElement("FailedDependency");
                writer.WriteElementString("Name", kvp.Key);
                writer.WriteElementString("Cause", kvp.Value);
                writer.WriteElementString("FoundInGac", failedButFoundInGac.Contains(kvp.Key).ToString());
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes the per-plug-in fields and then fills the shared collections. The breadth-first
        /// phase collects references without a public key token as interface components; the
        /// depth-first phase resolves strong-named non-framework references against the probing
        /// paths and, failing that, by loading them by name.
        /// </summary>
        private static void DumpSinglePlugInInfo(Assembly assembly, XmlWriter writer, string[] gacSearchPath, bool includeTypeInfos, Dictionary<AssemblyName, Assembly> itfAssemblies, Dictionary<AssemblyName, Assembly> gacAssemblies, LogEntryList logEntries
            , Dictionary<string, string> failedDependencies, HashSet<string> failedButFoundInGac)
        {

            writer.WriteElementString("AssemblyName", assembly.FullName);

            writer.WriteElementString("CodeBase", assembly.Location);

            // The architecture is read from the file on disk rather than from the loaded assembly.
            AssemblyName assemblyName = AssemblyName.GetAssemblyName(assembly.Location);
            writer.WriteElementString("ProcessorArchitecture", assemblyName.ProcessorArchitecture.ToString());

            // Attributes are matched by their type's full name, not by type identity, so the
            // plug-in's attribute types are recognised whichever loaded copy of their defining
            // assembly they come from. Their values are read through property getters found by
            // reflection.
            foreach (object o in assembly.GetCustomAttributes(false))
            {
                if (o is AssemblyCompanyAttribute)
                    writer.WriteElementString("Company", ((AssemblyCompanyAttribute)o).Company);
                else if (o is AssemblyCopyrightAttribute)
                    writer.WriteElementString("Copyright", ((AssemblyCopyrightAttribute)o).Copyright);
                else if (o is AssemblyDescriptionAttribute)
                    writer.WriteElementString("Description", ((AssemblyDescriptionAttribute)o).Description);
                else if (o is AssemblyProductAttribute)
                    writer.WriteElementString("Product", ((AssemblyProductAttribute)o).Product);
                else if (o is AssemblyTitleAttribute)
                    writer.WriteElementString("Title", ((AssemblyTitleAttribute)o).Title);
                else if (o is AssemblyTrademarkAttribute)
                    writer.WriteElementString("Trademark", ((AssemblyTrademarkAttribute)o).Trademark);
                else
                {
                    string stAttributeType = o.GetType().FullName;
                    switch (stAttributeType)
                    {
                        // The GUID is paired with the plug-in assembly's own version inside a Name
                        // element; both are needed together.
                        case "_3S.ElreVia.Core.Components.PlugInGuidAttribute":
                            {
                                PropertyInfo oPropGui = o.GetType().GetProperty("Guid");
                                MethodInfo oMethGui = (oPropGui != null) ? oPropGui.GetGetMethod() : null;
                                if (oMethGui != null)
                                {
                                    writer.WriteStartElement("Name");
                                    writer.WriteElementString("Guid", ((Guid)oMethGui.Invoke(o, null)).ToString());
                                    writer.WriteElementString("Version", assembly.GetName(false).Version.ToString());
                                    writer.WriteEndElement();
                                }
                            }
                            break;
                        case "_3S.ElreVia.Core.Components.PlugInKeyAttribute":
                            {
                                PropertyInfo oPropKey = o.GetType().GetProperty("Key");
                                MethodInfo oMethKey = (oPropKey != null) ? oPropKey.GetGetMethod() : null;
                                PropertyInfo oPropFlags = o.GetType().GetProperty("Flags");
                                MethodInfo oMethFlags = (oPropFlags != null) ? oPropFlags.GetGetMethod() : null;
                                // The key is written only when both getters exist; a null flag
                                // array just omits the flags element.
                                if (oMethKey != null && oMethFlags != null)
                                {
                                    writer.WriteElementString("PlugInKey", (string)oMethKey.Invoke(o, null));
                                    string[] stFlags = (string[])oMethFlags.Invoke(o, null);
                                    if (stFlags != null)
                                    {
                                        writer.WriteElementString("PlugInKeyFlag", string.Join(";", stFlags));
                                    }
                                }
                            }
                            break;
                        case "_3S.ElreVia.Core.Licensing.LicenseProtectionAttribute":
                            {
                                PropertyInfo oPropDta = o.GetType().GetProperty("Data");
                                MethodInfo oMethDta = (oPropDta != null) ? oPropDta.GetGetMethod() : null;
                                if (oMethDta != null)
                                {
                                    writer.WriteStartElement("LicenseProtectionData");
                                    string[] stData = (string[])oMethDta.Invoke(o, null);
                                    if (stData != null)
                                    {
                                        foreach (string stData2 in stData)
                                            writer.WriteElementString("Data", stData2);
                                    }
                                    writer.WriteEndElement();
                                }
                            }
                            break;
                        case "_3S.ElreVia.Core.Licensing.AlternativeLicenseProtectionAttribute":
                            {
                                PropertyInfo oPropDta = o.GetType().GetProperty("Data");
                                MethodInfo oMethDta = (oPropDta != null) ? oPropDta.GetGetMethod() : null;
                                if (oMethDta != null)
                                {
                                    writer.WriteStartElement("AlternativeLicenseProtectionData");
                                    string[] stData = (string[])oMethDta.Invoke(o, null);
                                    if (stData != null)
                                    {
                                        foreach (string stData2 in stData)
                                            writer.WriteElementString("Data", stData2);
                                    }
                                    writer.WriteEndElement();
                                }
                            }
                            break;
                        case "_3S.ElreVia.Core.Components.PlugInLayerAttribute":
                            {
                                PropertyInfo oPropLyr = o.GetType().GetProperty("AutomationPlatformLayer");
                                MethodInfo oMethLyr = (oPropLyr != null) ? oPropLyr.GetGetMethod() : null;
                                if (oMethLyr != null)
                                {
                                    // The layer property value is written by its enum name.
                                    Enum oLayer = (Enum)oMethLyr.Invoke(o, null);
                                    writer.WriteElementString("AutomationPlatformLayer", oLayer.ToString());
                                }
                            }
                            break;
                    }
                }
            }

            // This overload reads the ResourceName property of the attribute instance; the
            // conventional resource suffix is the fallback.
            string stLicenseAgreementResource = FindLicenseAgreementResourceName(assembly, assembly.GetCustomAttributes(false));
            if (stLicenseAgreementResource != null)
                writer.WriteElementString("LicenseAgreementResourceName", stLicenseAgreementResource);

            // Optional alternative license information file.
            string stAlternativeLicenseTextResourceName, stAlternativeLicenseTextResourceIdentifier;
            if (FindAlternativeLicenseText(assembly, assembly.GetCustomAttributes(false), out stAlternativeLicenseTextResourceName, out stAlternativeLicenseTextResourceIdentifier)) {
                writer.WriteElementString("AlternativeLicenseInformationTextResourceName", stAlternativeLicenseTextResourceName);
                writer.WriteElementString("AlternativeLicenseInformationTextResourceIdentifier", stAlternativeLicenseTextResourceIdentifier);
            }

            // The flag false passed to DumpTypeInfo means that only types carrying a type GUID
            // attribute are written for the plug-in itself.
            if (includeTypeInfos) {
                writer.WriteStartElement("TypeInfos");
                try {
                    var types = assembly.GetTypes();
                    if (types != null) {
                        foreach (Type type in types) {
                            DumpTypeInfo(type, false, false, writer);
                        }
                    }
                } catch (ReflectionTypeLoadException ex) {
                    foreach (var e in ex.LoaderExceptions) {
                        logEntries.AddError(string.Format("Exception while loading type information of assembly '{0}': {1}", assembly.FullName, GetExceptionText(e)));
                    }
                } catch (Exception ex) {
                    logEntries.AddError(string.Format("Exception while loading type information of assembly '{0}': {1}", assembly.FullName, GetExceptionText(ex)));
                }
                writer.WriteEndElement();
            }

            // The returned full paths of declared additional files are used below to skip
            // dependencies that the plug-in already ships as related files.
            Set<String> relatedFiles = PrintRelatedFiles(writer, assembly, logEntries, true);

            // fill dependency tree
            var pendingAssemblies = new List<AssemblyName>(assembly.GetReferencedAssemblies());
            var stAdditionalSerialDeps = new List<AssemblyName>();
            
            while (pendingAssemblies.Count > 0) {
                AssemblyName candidateName = pendingAssemblies[0];
                pendingAssemblies.RemoveAt(0);
                
                if (!itfAssemblies.ContainsKey(candidateName)) {
                    try {
                        byte[] publicKeyToken = candidateName.GetPublicKeyToken();
                        // Only references without a public key token are loaded and treated as
                        // interface components here; strong-named ones are either deferred to the
                        // GAC phase or, when they are framework assemblies, ignored.
                        if (publicKeyToken == null || publicKeyToken.Length == 0) {
                            // try to get full name
                            var candidate = Assembly.Load(candidateName);
                            // The name is replaced by the loaded identity, so the dictionary key
                            // and the error messages carry the full resolved name and not the
                            // reference as written.
                            candidateName = candidate.GetName();

                            // A dependency already shipped as a related file is not collected and
                            // its own references are not followed.
                            if (relatedFiles.Contains(candidate.Location))
                                continue;
                            if (candidate.FullName == assembly.FullName) // this can only happen in weird cases of referencing a module of this same plugin assembly
                                continue;

                            // a plug-in component must not be referenced directly
                            object[] candidateAttributes = candidate.GetCustomAttributes(false);
                            if (candidateAttributes != null) {
                                foreach (var candidateAttribute in candidateAttributes) {
                                    if (candidateAttribute.GetType().FullName == "_3S.ElreVia.Core.Components.PlugInGuidAttribute") {
                                        logEntries.AddReferenceCheckProblem(String.Format("Plug-in component '{0}' is directly referenced. This is not allowed!", candidate.FullName));
                                    }
                                }
                            }

                            // The code base is set to the actual file so the key records where the
                            // component was found.
                            candidateName.CodeBase = candidate.Location;
                            itfAssemblies[candidateName] = candidate;

                            foreach (AssemblyName dependencyName in candidate.GetReferencedAssemblies()) {
                                byte[] dependencyPublicKeyToken = dependencyName.GetPublicKeyToken();
                                // A strong-named non-framework reference from an interface
                                // component is reported as a problem, yet it is still queued and
                                // later deferred to the GAC phase.
                                if (dependencyPublicKeyToken != null && dependencyPublicKeyToken.Length > 0 && IsNoFrameworkKeyToken(dependencyName)) {
                                    logEntries.AddReferenceCheckProblem(String.Format("Interface component '{0}' references strong named assembly '{1}'. This is not allowed!", candidateName.FullName, dependencyName.FullName));
                                }
                                pendingAssemblies.Add(dependencyName);
                            }
                        } else {
                            // strong named but required to be in GAC - remember for deferred dependency processing
                            if (IsNoFrameworkKeyToken(candidateName)) {
                                stAdditionalSerialDeps.Add(candidateName);
                            }
                        }
                    } catch (FormatException) {
                        // this can happen if the assembly name cannot be parsed
                        // we just skip this assembly dependency
                    } catch (Exception ex) {
                        var stExceptionText = GetExceptionText(ex);
                        logEntries.AddReferenceCheckProblem(String.Format("Exception while loading assembly '{0}': '{1}'", candidateName.FullName, stExceptionText));
                        // The key is the name as known at the time of failure, which is the
                        // reference name when Assembly.Load itself threw.
                        failedDependencies[candidateName.FullName] = stExceptionText;
                    }
                }
            }

            // Deferred dependencies that have been detected during the previous loop.
            while (stAdditionalSerialDeps.Count > 0) {
                AssemblyName process = stAdditionalSerialDeps[stAdditionalSerialDeps.Count - 1];
                stAdditionalSerialDeps.RemoveAt(stAdditionalSerialDeps.Count - 1);

                if (!gacAssemblies.ContainsKey(process)) {
                    // Search for probing paths and directly try to load an assembly there before looking into the GAC.
                    IList<string> stProbingPaths = CreateProbingPaths(Path.GetDirectoryName(assembly.Location), process, gacSearchPath);
                    
                    Assembly candidateReflection = null;
                    // Set to false only by the incompatible-assembly check, which also suppresses
                    // the load-by-name fallback below.
                    bool bFileReachable = true;

                    foreach (string stProbingPath in stProbingPaths) {
                        if (AuthFile.Exists(stProbingPath)) {
                            try {
                                var candidateReflectionName = Assembly.ReflectionOnlyLoadFrom(stProbingPath);
                                var existingName = new AssemblyName(candidateReflectionName.FullName);
                                // A file with a version equal to or above the requested one is
                                // accepted; a lower version only raises a warning and probing
                                // continues with the next path.
                                if (existingName.Version >= process.Version) {
                                    // A reflection-only load can return an assembly with the same
                                    // identity that was already loaded from another location; such
                                    // a result is rejected and the next path is probed.
                                    if (stProbingPath != candidateReflectionName.Location) {
                                        logEntries.AddWarning(String.Format("Location mismatch {0} vs. {1} while probing for GAC assembly {2}", stProbingPath, candidateReflectionName.Location, process.FullName));
                                        continue;
                                    } else {
                                        // don't bundle plugins with references to system assemblies which make it impossible to run anyway
                                        using (AuthFileStream fs = AuthFile.OpenRead(stProbingPath))
                                        using (PEReader peReader = new PEReader(fs))
                                        {
                                            var metadata = peReader.GetMetadataReader();
                                            // Collects the assembly-level attributes whose
                                            // constructor is a member reference on a type
                                            // reference, meaning the attribute type is defined in
                                            // another assembly, and checks their simple names
                                            // against the constant.
                                            bool incompatibleAssembly = metadata.GetAssemblyDefinition().GetCustomAttributes()
                                            .Select(attributeHandle => metadata.GetCustomAttribute(attributeHandle))
                                            .Where(customAttribute => customAttribute.Constructor.Kind == HandleKind.MemberReference)
                                                .Select(ca => metadata.GetMemberReference((MemberReferenceHandle)ca.Constructor).Parent)
                                                .Where(entityHandle => entityHandle.Kind == HandleKind.TypeReference)
                                                .Select(eh => metadata.GetTypeReference((TypeReferenceHandle)eh))
                                                .Select(typeReference => metadata.GetString(typeReference.Name))
                                                .Any(attributeString => attributeString == DefaultDllImportSearchPathsAttribute);

                                            if (incompatibleAssembly)
                                            {
                                                // The match is on the exact full name, so only this
                                                // one version of System.Runtime with this token
                                                // triggers the rejection.
                                                bool containsRefToSystemRuntime = candidateReflectionName
                                                    .GetReferencedAssemblies().Any(referencedAssembly => referencedAssembly.FullName == "System.Runtime, Version=4.0.20.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a");
                                                if (containsRefToSystemRuntime)
                                                {
                                                    var problem = $"The assembly '{candidateReflectionName.FullName}' contains the '{DefaultDllImportSearchPathsAttribute}' " +
                                                    "as well as a reference to 'System.Runtime Version=4.0.20.0' which may disable the built-in assembly resolution. " +
                                                    "Assemblies with that special combination are not allowed.";

                                                    logEntries.AddReferenceCheckProblem(problem);
                                                    failedDependencies[process.FullName] = problem;
                                                    bFileReachable = false;
                                                    // Leaves the loop over probing paths with
                                                    // candidateReflection still null, so the assembly is
                                                    // neither loaded by name nor recorded as a GAC
                                                    // component.
                                                    break;
                                                }
                                            }
                                        }
                                    }

                                    candidateReflection = candidateReflectionName;
                                    break;

                                } else {
                                    logEntries.AddWarning(String.Format("Skipped mismatching assembly {0} at location {1} while probing for GAC assembly {2}", candidateReflectionName.FullName, stProbingPath, process.FullName));
                                }
                            } catch (Exception ex) {
                                var stExceptionText = GetExceptionText(ex);
                                logEntries.AddWarning(String.Format("Exception while probing assembly at {0} for GAC assembly {1}: {2}", stProbingPath, process.FullName, stExceptionText));
                                // A failing path leaves no candidate and probing continues with
                                // the next path.
                                candidateReflection = null;
                            }
                        }
                    }

                    // Fallback load by full name through the normal context. Success and failure
                    // are both recorded in failedDependencies; success is a warning and sets the
                    // found-in-GAC flag, failure is a reference-check problem.
                    if (candidateReflection == null && bFileReachable) {
                        string stLogMessage = String.Format("Did not find any matching assembly in the search path while searching for {0}.", process.FullName);
                        try {
                            candidateReflection = Assembly.Load(process.FullName);
                            stLogMessage += String.Format(" However, the Assembly was found in the Global Assembly Cache.", new Object[] { });
                            failedButFoundInGac.Add(process.FullName);
                            logEntries.AddWarning(stLogMessage);
                        } catch {
                            logEntries.AddReferenceCheckProblem(stLogMessage);
                        }
                        failedDependencies[process.FullName] = stLogMessage;
                    }
                    // A candidate that is one of the plug-in's related files is neither stored nor
                    // expanded.
                    if (candidateReflection != null && !relatedFiles.Contains(candidateReflection.Location)) {
                        IList<AssemblyName> references = new List<AssemblyName>(candidateReflection.GetReferencedAssemblies());
                        foreach (AssemblyName dependencyName in references) {
                            if (!gacAssemblies.ContainsKey(dependencyName)) {
                                byte[] dependencyPublicKeyToken = dependencyName.GetPublicKeyToken();
                                if (dependencyPublicKeyToken != null && dependencyPublicKeyToken.Length > 0 && IsNoFrameworkKeyToken(dependencyName)) {
                                    // Only strong-named non-framework references are followed;
                                    // references without a token found on a GAC component are not
                                    // queued.
                                    stAdditionalSerialDeps.Add(dependencyName);
                                }
                            }
                        }
                        // Stored under the requested name, so later requests for the same name are
                        // skipped by the check at the top of the loop.
                        gacAssemblies[process] = candidateReflection;
                    }
                }
            }

        }

        /// <summary>
        /// Builds the name that Assembly.GetType expects for an exported type. Nested types name
        /// their declaring exported type through Implementation, so the name is built recursively.
        /// Example: "Inner" nested in "Outer" in namespace "N" gives "N.Outer+Inner", and only the
        /// outermost part carries the namespace.
        /// </summary>
        private static string GetNameOfExportedType(ExportedType type, MetadataReader metadata)
        {
            string name = metadata.GetString(type.Name);
            if (type.Implementation.Kind == HandleKind.ExportedType)
            {
                return GetNameOfExportedType(metadata.GetExportedType((ExportedTypeHandle)type.Implementation), metadata) + "+" + name;
            }

            if (type.Namespace.IsNil)
            {
                return name;
            }

            string ns = metadata.GetString(type.Namespace);
            return ns + "." + name;
        }



        /// <summary>
        /// Finds the first alternative-license-text attribute whose two properties both have public
        /// getters. When none matches, both outputs are empty strings and false is returned.
        /// </summary>
        private static bool FindAlternativeLicenseText(Assembly assembly, object[] attrs, out string stAlternativeLicenseTextResourceName, out string stAlternativeLicenseTextResourceIdentifier)
        {
            stAlternativeLicenseTextResourceIdentifier = stAlternativeLicenseTextResourceName = String.Empty;

            if (attrs != null)
            {
                foreach (object attr in attrs)
                {
                    if (attr.GetType().FullName == "_3S.ElreVia.Core.Components.AlternativeLicenseInformationTextAttribute")
                    {
                        PropertyInfo propertyResourceName = attr.GetType().GetProperty("ResourceName");
                        PropertyInfo propertyResourceIdentifier = attr.GetType().GetProperty("ResourceIdentifier");
                        MethodInfo methodResourceName = propertyResourceName?.GetGetMethod();
                        MethodInfo methodResourceIdentifier = propertyResourceIdentifier?.GetGetMethod();

                        if (methodResourceName != null && methodResourceIdentifier != null)
                        {
                            stAlternativeLicenseTextResourceName = (string)methodResourceName.Invoke(attr, null);
                            stAlternativeLicenseTextResourceIdentifier = (string)methodResourceIdentifier.Invoke(attr, null);
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Works on CustomAttributeData so it also succeeds for reflection-only assemblies. The
        /// first string constructor argument of the license attribute wins; failing that, the first
        /// manifest resource ending with the conventional suffix, compared case-insensitively;
        /// otherwise null.
        /// </summary>
        private static string FindLicenseAgreementResourceName(Assembly assembly)
        {
            var licenseAgreementData = assembly.GetCustomAttributesData();
            if (licenseAgreementData == null)
            {
                return null;
            }

            foreach (CustomAttributeData customAttributeData in licenseAgreementData)
            {
                // Matching by the declaring type's full name works for attribute types from any
                // loaded copy of the defining assembly.
                if (customAttributeData.Constructor.DeclaringType.FullName == "_3S.ElreVia.Core.Components.LicenseAgreementResourceNameAttribute")
                {
                    var constructorArguments = customAttributeData.ConstructorArguments;
                    if (constructorArguments != null && constructorArguments.Count > 0)
                    {
                        CustomAttributeTypedArgument typedArgument = constructorArguments[0];
                        if (typedArgument.Value is string resourceName)
                        {
                            return resourceName;
                        }
                    }
                }
            }

            foreach (var resource in assembly.GetManifestResourceNames())
            {
                if (resource.EndsWith(".PELTELOR_About_License.txt", StringComparison.OrdinalIgnoreCase))
                {
                    return resource;
                }
            }

            return null;
        }

        /// <summary>
        /// Variant for assemblies whose attribute instances can be created: reads the ResourceName
        /// property instead of constructor arguments. The first matching attribute with a getter
        /// decides, even if it returns null.
        /// </summary>
        private static string FindLicenseAgreementResourceName(Assembly assembly, object[] attrs)
        {
            if (attrs != null)
            {
                foreach (object attr in attrs)
                {
                    if (attr.GetType().FullName == "_3S.ElreVia.Core.Components.LicenseAgreementResourceNameAttribute")
                    {
                        PropertyInfo oProp = attr.GetType().GetProperty("ResourceName");
                        MethodInfo oMeth = (oProp != null) ? oProp.GetGetMethod() : null;
                        if (oMeth != null)
                        {
                            return (string)oMeth.Invoke(attr, null);
                        }
                    }
                }
            }

            // Fall back to the resource naming convention.
            foreach (var strResource in assembly.GetManifestResourceNames())
            {
                if (strResource.EndsWith(".PELTELOR_About_License.txt", StringComparison.OrdinalIgnoreCase))
                {
                    return strResource;
                }
            }

            return null;
        }

        // Returns the set of files that have been reported as related files
        private static Set<String> PrintRelatedFiles(XmlWriter writer, Assembly assembly, LogEntryList logentries, bool bRelatedFiles)
        {
            string baseDir = Path.GetDirectoryName(assembly.Location);

            writer.WriteStartElement("RelatedFiles");

            // Case-insensitive, matching how file paths are compared on Windows.
            var stExistingPathes = new Set<string>(StringComparer.OrdinalIgnoreCase);

            if (bRelatedFiles) {
                // Additional files declared by the plug-in via attribute
                foreach (Object cAttribute in assembly.GetCustomAttributes(false)) {
                    
                    if (cAttribute.GetType().FullName != "_3S.ElreVia.Core.Components.AdditionalFileReferencesAttribute")
                        continue;

                    try {
                        // The type might not be known from the current execution context
                        // so better use 'dynamic' to avoid exceptions while casting.
                        dynamic dynAttribute = cAttribute;
                        IList<string> stAdditionalReferences = dynAttribute.ReferencedFiles;
                        bool bAllowWildcards = dynAttribute.UsePatternMatching;
                        bool bOptional = dynAttribute.Optional;
                        foreach (string stReference in stAdditionalReferences) {
                            try {
                                // A rooted reference is logged as an error and not listed; all
                                // listed references are relative to the assembly's folder.
                                if (Path.IsPathRooted(stReference)) {
                                    logentries.AddError(String.Format("While checking the additional references for Assembly {0}, the absolute path '{1}' was found, only relative paths are allowed.", assembly.Location, stReference));
                                } else if (bAllowWildcards) {
                                    // GetFilesRecursively returns full paths, which are stored as
                                    // they are and written relative to the base directory.
                                    IList<string> files = GetFilesRecursively(baseDir, stReference);
                                    foreach (var file in files) {
                                        stExistingPathes.Add(file);
                                        string stRelativePath = GetRelativePath(baseDir, file);
                                        writer.WriteElementString("LinkedResource", stRelativePath);
                                    }
                                    // An optional reference that matches nothing is silent; a
                                    // mandatory one is an error.
                                    if (files.Count == 0 && bOptional == false) {
                                        logentries.AddError(String.Format("While checking the additional references for Assembly {0}, the wildcard '{1}' did not match any files.", assembly.Location, stReference));
                                    }
                                } else {
                                    string stEffReference = Path.Combine(baseDir, stReference);
                                    if (AuthFile.Exists(stEffReference)) {
                                        stExistingPathes.Add(stEffReference);
                                        // Without wildcards the reference is written exactly as
                                        // declared, not normalised.
                                        writer.WriteElementString("LinkedResource", stReference);
                                    } else if (bOptional == false) {
                                        logentries.AddError(String.Format("While checking the additional references for Assembly {0}, the reference '{1}' was not found at '{2}'.", assembly.Location, stReference, stEffReference));
                                    }
                                }
                            } catch (Exception ex) {
                                logentries.AddError(String.Format("Exception {0} while trying to check additional reference '{1}' of assembly '{2}'", ex.Message, stReference, assembly.Location));
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        logentries.AddError(String.Format("Exception {0} while trying to check additional references of {1}", ex.Message, assembly.Location));
                    }

                } // Custom additional files
            }
            
            // process modules
            foreach (var module in assembly.GetModules(true)) {
                // The main module is excluded by comparing its path with the assembly location,
                // which, unlike the set lookup, is case-sensitive.
                if (module.FullyQualifiedName != assembly.Location && !stExistingPathes.Contains(module.FullyQualifiedName)) {
                    string stRelativePath = GetRelativePath(baseDir, module.FullyQualifiedName);
                    writer.WriteElementString("ModuleFile", stRelativePath);
                }
            }

            // process resources
            foreach (string strManifestResource in assembly.GetManifestResourceNames()) {
                var resourceInfo = assembly.GetManifestResourceInfo(strManifestResource);
                // Only resources kept in separate files are listed, using the file name as
                // recorded in the manifest; files already listed as additional references are
                // skipped.
                if (!resourceInfo.ResourceLocation.HasFlag(ResourceLocation.Embedded) && !stExistingPathes.Contains(Path.Combine(baseDir, resourceInfo.FileName))) {
                    string stRelativePath = resourceInfo.FileName;
                    writer.WriteElementString("LinkedResource", stRelativePath);
                }
            }

            // process satellite assemblies
            CultureInfo[] cultures = CultureInfo.GetCultures(CultureTypes.AllCultures);
            // Example: "Foo.dll" becomes "Foo.resources.dll", looked up under baseDir\de\ for the
            // culture "de".
            string satelliteAssemblyName = Path.ChangeExtension(Path.GetFileName(assembly.Location), ".resources.dll");
            foreach (CultureInfo ci in cultures) {
                // The invariant culture has an empty name and would point back at the base
                // directory, so it is skipped.
                if (!String.IsNullOrEmpty(ci.Name)) {
                    var satelliteAssemblyPath = Path.Combine(baseDir, ci.Name, satelliteAssemblyName);
                    if (AuthFile.Exists(satelliteAssemblyPath)) {
                        try {
                            var satelliteAssembly = Assembly.ReflectionOnlyLoadFrom(satelliteAssemblyPath);
                            // If the reflection-only load returns an assembly loaded earlier from
                            // outside baseDir, GetRelativePath throws and the satellite is only
                            // logged as a warning.
                            string relativePath = GetRelativePath(baseDir, satelliteAssembly.Location);
                            writer.WriteElementString("SatelliteAssembly", relativePath);
                        } catch (Exception e) {
                            logentries.AddWarning(string.Format("Exception {0} while trying to load satellite assembly {1}", e.Message, satelliteAssemblyPath));
                        }
                    }
                }
            }

            writer.WriteEndElement();

            return stExistingPathes;
        }

        /// <summary>Searches for files which match a pattern, whereas * and ** have special meaning.
        /// *: 	 
        ///		"** / *.txt" -> "C:/dir1/dir2/RootDir/readme.txt" 
        ///		"dir1a/**/*.txt" -> "C:/dir1/dir1a/readme.txt" 
        /// **: 
        ///		"**/dir2/RootDir/readme.txt" -> "C:/dir1/dir2/RootDir/readme.txt"
        /// </summary>
        /// <param name="stBaseDir">the startin point for searching</param>
        /// <param name="referencedFile">search expression</param>
        /// <returns>A listing of files searching for</returns>
        private static IList<string> GetFilesRecursively(string stBaseDir, String referencedFile) {
            string[] parts = referencedFile.Split(new char[] { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar });
            if (parts.Length == 0) {
                return new string[0];
            }
            var result = new LList<string>();
            GetFilesRecursively(stBaseDir, parts, 0, result);
            return result;
        }

        private static void GetFilesRecursively(String stBaseDir, String[] patternParts, int level, LList<string> result)
        {
            int nLevel = level + 1;
            var pattern = patternParts[level];

            if (nLevel == patternParts.Length) {
                // last level --> get matching files at this level
                var files = Directory.GetFiles(stBaseDir, pattern, SearchOption.TopDirectoryOnly);
                result.AddRange(files);
            } else { // recursion step
                foreach (var dir in Directory.GetDirectories(stBaseDir, pattern, SearchOption.TopDirectoryOnly)) {
                    // The entries returned by GetDirectories already start with stBaseDir, so
                    // Combine yields the directory path itself.
                    var newBaseDir = Path.Combine(stBaseDir, dir);

                    // proceed on lower nLevel with directory as basedir
                    GetFilesRecursively(newBaseDir, patternParts, nLevel, result);

                    if (pattern == "**") {
                        GetFilesRecursively(newBaseDir, patternParts, level, result); 
                    }
                }
            }
        }

        private static IList<string> CreateProbingPaths(string baseDir, AssemblyName candidate, string[] gacSearchPath)
        {

            string simpleName = candidate.Name + ".dll";
            // Path.Combine skips empty segments, so a missing version gives Foo\Foo.dll instead of
            // an empty folder level.
            string vertokenname = Path.Combine(candidate.Name, candidate.Version?.ToString() ?? string.Empty, simpleName);
            string stPublicKeyToken = GetPublicKeyToken(candidate.GetPublicKeyToken());
            // Capacity estimate only: three fixed paths plus two or five per search path, e.g. no
            // token and two search paths gives 3 + 2 × 2 = 7.
            var result = new List<string>(3 + (String.IsNullOrEmpty(stPublicKeyToken) ? 2 : 5) * (gacSearchPath == null ? 0 : gacSearchPath.Length));

            // legacy location
            result.Add(Path.GetFullPath(Path.Combine(baseDir, simpleName)));

            // installation directory
            result.Add(Path.GetFullPath(Path.Combine(baseDir, vertokenname)));
            // test build directory
            result.Add(Path.GetFullPath(Path.Combine(baseDir, "..\\..\\..\\..\\GAC Binaries\\", vertokenname)));
            
            // compatibility interfaces also consider the neighbouring common folder
            if (baseDir.Replace("\\", "").EndsWith(COMPATIBILITY_INTERFACES_FOLDER, StringComparison.OrdinalIgnoreCase))
                result.Add(Path.GetFullPath(Path.Combine(baseDir, "..\\Common\\", simpleName)));


            // Path.Combine drops baseDir when a search path is rooted, so absolute entries are
            // used as they are, and GetFullPath folds "." and ".." parts.
            if (gacSearchPath != null) {
                // Search paths may be absolute or relative to the baseDir.
                foreach (string localSearchPath in gacSearchPath) {
                    //	This handles for example: "." => Same folder
                    result.Add(Path.GetFullPath(Path.Combine(baseDir, localSearchPath, simpleName)));
                    result.Add(Path.GetFullPath(Path.Combine(baseDir, localSearchPath, vertokenname)));

                    if (!String.IsNullOrEmpty(stPublicKeyToken)) {
                        result.Add(Path.GetFullPath(Path.Combine(baseDir, localSearchPath, "GAC_MSIL", candidate.Name, candidate.Version + "__" + stPublicKeyToken, simpleName)));
                        result.Add(Path.GetFullPath(Path.Combine(baseDir, localSearchPath, "GAC_32", candidate.Name, candidate.Version + "__" + stPublicKeyToken, simpleName)));
                        result.Add(Path.GetFullPath(Path.Combine(baseDir, localSearchPath, "GAC_64", candidate.Name, candidate.Version + "__" + stPublicKeyToken, simpleName)));
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Formats the token as lowercase hex with two digits per byte, e.g. bytes 0xB0, 0x3F give
        /// "b03f". Null or an empty array give an empty string, which CreateProbingPaths treats as
        /// no token.
        /// </summary>
        private static string GetPublicKeyToken(byte[] publicKeyToken)
        {
            string stPublicKeyToken = string.Empty;
            if (publicKeyToken != null)
            {
                for (int i = 0; i < publicKeyToken.GetLength(0); i++)
                    stPublicKeyToken += string.Format("{0:x2}", publicKeyToken[i]);
            }
            return stPublicKeyToken;
        }

        /// <summary>
        /// Cuts the root plus one separator off the full path, e.g. "C:\a" and "C:\a\b\c.dll" give
        /// "b\c.dll". The prefix test is case-sensitive, and a path outside the root throws
        /// InvalidOperationException.
        /// </summary>
        private static string GetRelativePath(string stRootPath, string stFullPath) 
        {
            if (!stFullPath.StartsWith(stRootPath)) {
                throw new InvalidOperationException(string.Format("Relative path calculation: {0} is no subpath of {1}", stFullPath, stRootPath));
            }
            return stFullPath.Substring(stRootPath.Length + 1);
        }


        /// <summary>
        /// Plain negation of the installer support service's framework test, used wherever
        /// strong-named dependencies have to be checked or followed.
        /// </summary>
        private static bool IsNoFrameworkKeyToken(AssemblyName assemblyName) {
            return !ELREVIA.InstallerSupport.NetFrameworkService.IsNetFrameworkAssembly(assemblyName);
        }

        /// <summary>
        /// Compared against baseDir with every backslash removed, so
        /// "C:\x\CompatibilityInterfaces\" matches and adds the neighbouring Common folder to the
        /// probing list.
        /// </summary>
        private static readonly string COMPATIBILITY_INTERFACES_FOLDER = "CompatibilityInterfaces";
        
        /// <summary>
        /// An assembly without a public key token is never counted as a framework assembly;
        /// otherwise the service's framework test decides.
        /// </summary>
        public static bool IsProbablyFrameworkAssembly(AssemblyName name) {
            byte[] pubKeyToken = name.GetPublicKeyToken();
            if (pubKeyToken == null || pubKeyToken.Length == 0) {
                return false;
            }
            return !IsNoFrameworkKeyToken(name);
        }


        /// <summary>
        /// Writes one TypeInformation element. With bInterfaceComponent false, types without a type
        /// GUID attribute produce no output at all. With it true, released interfaces, delegates
        /// and classes get a checksum and enums list their released members. The interface names
        /// the type inherits are always appended.
        /// </summary>
        private static void DumpTypeInfo(Type type, bool bInterfaceComponent, bool forwarded, XmlWriter writer)
        {

            Debug.Assert(type != null);
            Debug.Assert(writer != null);

            Guid oGuid = Guid.Empty;
            string stItf = null;
            string stForwardedFrom = null;

            object[] attrs = type.GetCustomAttributes(false);
            if (attrs != null) {
                foreach (object attr in attrs) {
                    string stAttributeType = attr.GetType().FullName;
                    switch (stAttributeType)
                    {
                        case "_3S.ElreVia.Core.Components.TypeGuidAttribute":
                            {
                                PropertyInfo oProp = attr.GetType().GetProperty("Guid");
                                MethodInfo oMeth = (oProp != null) ? oProp.GetGetMethod() : null;
                                if (oMeth != null)
                                    oGuid = (Guid)oMeth.Invoke(attr, null);
                            }
                            break;

                        case "_3S.ElreVia.Core.Components.SystemInterfaceAttribute":
                            {
                                PropertyInfo oProp = attr.GetType().GetProperty("SystemItf");
                                MethodInfo oMeth = (oProp != null) ? oProp.GetGetMethod() : null;
                                if (oMeth != null)
                                    stItf = (string)oMeth.Invoke(attr, null);
                            }
                            break;

                        case "_3S.ElreVia.Core.Components.APTypeForwardedFromAttribute":
                            // When the type itself is being dumped as forwarded, the
                            // forwarded-from attribute is ignored; the TypeForwardedTo element
                            // written below carries the link instead.
                            if (!forwarded) {
                                PropertyInfo oProp = attr.GetType().GetProperty("AssemblyFullName");
                                MethodInfo oMeth = (oProp != null) ? oProp.GetGetMethod() : null;
                                if (oMeth != null)
                                    stForwardedFrom = (string)oMeth.Invoke(attr, null);
                            }
                            break;
                    }
                }
            }

            if (oGuid == Guid.Empty && !bInterfaceComponent)  {
                return;
            }

            writer.WriteStartElement("TypeInformation");
            writer.WriteElementString("TypeGuid", oGuid.ToString());
            writer.WriteElementString("TypeName", type.FullName);
            if (stItf != null)
                writer.WriteElementString("SystemItf", stItf);
            if (forwarded) {
                writer.WriteElementString("TypeForwardedTo", type.Assembly.FullName);
            }
            if (stForwardedFrom != null) {
                writer.WriteElementString("TypeForwardedFrom", stForwardedFrom);
            }

            // The order of tests matters: delegates are classes too, so they must be caught before
            // the IsClass branch, and enums fail IsStruct and therefore reach their own branch.
            if (bInterfaceComponent) {

                if (type.IsInterface) {
                    try {
                        int? dChecksum = CalculateItfChecksum(type);
                        if (dChecksum != null) {
                            writer.WriteStartElement("Checksum");
                            writer.WriteAttributeString("kind", "Interface");
                            writer.WriteString(dChecksum.Value.ToString(CultureInfo.InvariantCulture));
                            writer.WriteEndElement();
                        }
                    } catch {
                        // Closes the open TypeInformation element before rethrowing, so callers
                        // that catch per type leave the XML balanced.
                        writer.WriteEndElement();
                        throw;
                    }
                } else if (typeof(Delegate).IsAssignableFrom(type)) {
                    try {
                        int? dChecksum = CalculateDelegateChecksum(type);
                        if (dChecksum != null) {
                            writer.WriteStartElement("Checksum");
                            writer.WriteAttributeString("kind", "Delegate");
                            writer.WriteString(dChecksum.Value.ToString(CultureInfo.InvariantCulture));
                            writer.WriteEndElement();
                        }
                    } catch {
                        writer.WriteEndElement();
                        throw;
                    }
                } else if (type.IsClass || IsStruct(type)) {
                    try {
                        string[] stChecksums = CalculateClassChecksum(type);
                        if (stChecksums != null) {
                            writer.WriteStartElement("Checksum");
                            writer.WriteAttributeString("kind", "Class");
                            // Class "checksums" are the member strings themselves, joined with
                            // semicolons, not a hash.
                            writer.WriteString(string.Join(";", stChecksums));
                            writer.WriteEndElement();
                        }
                    } catch {
                        writer.WriteEndElement();
                        throw;
                    }
                } else if (type.IsEnum) {
                    writer.WriteStartElement("ReleasedEnumMembers");
                    foreach (string stEnumName in type.GetEnumNames()) {
                        FieldInfo oField = type.GetField(stEnumName);
                        if (IsEnumMemberReleased(oField)) {
                            // The raw constant keeps the underlying numeric value rather than the
                            // enum name.
                            var oValue = oField.GetRawConstantValue();
                            writer.WriteStartElement("EnumMember");
                            writer.WriteAttributeString("Name", stEnumName);
                            writer.WriteAttributeString("Value", oValue.ToString());
                            writer.WriteEndElement();
                        }
                    }
                    writer.WriteEndElement();
                }
            }

            // Write all base types and interfaces the type inherits from.
            writer.WriteStartElement("ItfTypes");
            // Used as a set of interface names; assigning to an existing key keeps the names
            // unique.
            var stReleasedTypes = new Dictionary<String, Object>();

            // traverse all base types & interfaces
            Stack<Type> stBaseClassStack = new Stack<Type>();
            stBaseClassStack.Push(type);
            // Walks the type, its base classes and its interfaces. Names are recorded only for the
            // interfaces that GetInterfaces returns at each step; base classes are pushed only so
            // that their interfaces are reached. An interface can be visited several times because
            // GetInterfaces already includes inherited interfaces.
            while (stBaseClassStack.Count > 0) {

                Type stBaseType = stBaseClassStack.Pop();
                
                if (stBaseType.BaseType != null) {
                    stBaseClassStack.Push(stBaseType.BaseType);
                }

                Type[] aBaseInterfaces = stBaseType.GetInterfaces();
                if (aBaseInterfaces != null) {
                    foreach (var stInterface in aBaseInterfaces) {
                        string stInterfaceType = stInterface.FullName;
                        // FullName is null for some generic forms, for instance interfaces built
                        // on open generic parameters; namespace plus name is the fallback.
                        if (stInterfaceType == null) {
                            stInterfaceType = string.Format("{0}.{1}", stInterface.Namespace, stInterface.Name);
                        }
                        stReleasedTypes[stInterfaceType] = null;
                            
                        stBaseClassStack.Push(stInterface);
                    }
                }

            }
            
            // write distinct list of dependent types into xml 
            // The client code will sort out the rest when processing.
            foreach (var baseType in stReleasedTypes.Keys) {
                writer.WriteElementString("ItfType", baseType);
            }

            writer.WriteEndElement();

            writer.WriteEndElement();
        }

        /// <summary>
        /// Returns a hash over the sorted lines "interface: X" for each inherited interface and
        /// "member: Y" for each public member, or null for non-interfaces and for interfaces
        /// without the released attribute.
        /// </summary>
        private static int? CalculateItfChecksum(Type type)
        {
            Debug.Assert(type != null);
            if (type.IsInterface == false) {
                return null;
            }
            // only released interfaces get a checksum
            if (IsItfReleased(type) == false) {
                return null;
            }

            List<string> stMembers = new List<string>();
            Type[] types = type.GetInterfaces();
            MemberInfo[] members = type.GetMembers();
            if (types != null) {
                foreach (Type CurType in types) {
                    stMembers.Add(string.Format("interface: {0}", CurType.ToString()));
                }
            }
            if (members != null) {
                foreach (MemberInfo CurMember in members) {
                    stMembers.Add(string.Format("member: {0}", GetMemberString(CurMember)));
                }
            }
            // since every interface has the same return value, we have to 
            // sort the list to obtain different checksums for different layout
            // of member functions
            stMembers.Sort();

            // Beware: this breaks in Net 5.0 because hash code can be different between distinct runs!
            StringBuilder oMemberString = new StringBuilder();
            foreach (string stMember in stMembers) {
                oMemberString.AppendLine(stMember);
            }
            // The hash of the joined, newline-separated text is the checksum, so any change in a
            // member string, such as a renamed parameter, changes it.
            return oMemberString.ToString().GetHashCode();
        }

        /// <summary>
        /// A released delegate's checksum is the hash of its Invoke method's member string, so only
        /// the signature, parameter names and their optional and default markers count.
        /// </summary>
        private static int? CalculateDelegateChecksum(Type type)
        {
            Debug.Assert(type != null);
            if (typeof(Delegate).IsAssignableFrom(type) == false) {
                return null;
            }
            // detect processing state of type 
            if (IsDelegateReleased(type) == false) {
                return null;
            }

            return GetMemberString(type.GetMethod("Invoke")).GetHashCode();
        }

        /// <summary>
        /// Collects the member strings of the type and every base class up to System.Object;
        /// duplicates, such as inherited members seen again at a base level, appear only once.
        /// Returns null for types that are neither class nor struct, or lack the released
        /// attribute.
        /// </summary>
        private static string[] CalculateClassChecksum(Type type)
        {
            Debug.Assert(type != null);
            if (type.IsClass == false && IsStruct(type) == false) {
                return null;
            }

            // detect processing state of type 
            if (IsClassReleased(type) == false) {
                return null;
            }

            LHashSet<string> stChecksumSet
                = new LHashSet<string>();
            Type curType = type;
            while (curType != null) {
                MemberInfo[] members = curType.GetMembers();
                if (members != null) {
                    foreach (MemberInfo CurMember in members) {
                        stChecksumSet.Add(string.Format("member: {0}", GetMemberString(CurMember)));
                    }
                }
                curType = curType.BaseType;
            }

            string[] result = new string[stChecksumSet.Count];
            stChecksumSet.CopyTo(result);
            return result;
        }

        /// <summary>
        /// Example: int is primitive and excluded, enums are excluded, while a user-defined value
        /// type or decimal counts as a struct.
        /// </summary>
        private static bool IsStruct(Type type)
        {
            return type.IsValueType && !type.IsEnum && !type.IsPrimitive;
        }

        /// <summary>
        /// Starts with the member's ToString, which gives parameter types but not names, and
        /// appends each parameter's name and markers. Example: a method "Void Run(Int32)" with
        /// optional parameter x gives "Void Run(Int32), x [Optional]". Fields and events have no
        /// parameters and keep only their ToString.
        /// </summary>
        private static string GetMemberString(MemberInfo member)
        {
            ParameterInfo[] stParameter;
            if (member is ConstructorInfo) {
                stParameter = ((ConstructorInfo)member).GetParameters();
            } else if (member is MethodInfo) {
                stParameter = ((MethodInfo)member).GetParameters();
            } else if (member is PropertyInfo) {
                // For properties only index parameters count, so an ordinary property has none.
                stParameter = (((PropertyInfo)member).GetIndexParameters());
            } else {
                stParameter = null;
            }

            StringBuilder stBuilder = new StringBuilder(member.ToString());
            if (stParameter != null && stParameter.Length > 0) {
                // found parameters
                // The parameter names are part of the member string, and we
                // also show whether the parameter is [Optional] and / or has [DefaultParameterValue=<value>].
                foreach (ParameterInfo TParam in stParameter) {
                    stBuilder.Append(", ");
                    stBuilder.Append(TParam.Name);
                    object[] attrs = TParam.GetCustomAttributes(typeof(OptionalAttribute), false);
                    if (attrs != null && attrs.Length > 0) {
                        stBuilder.Append(" [Optional]");
                    }
                    attrs = TParam.GetCustomAttributes(typeof(DefaultParameterValueAttribute), false);
                    // Only an explicitly applied DefaultParameterValueAttribute is shown; a null
                    // default is written as the text "null".
                    DefaultParameterValueAttribute stDefaultValAttr = attrs != null && attrs.Length > 0 ? attrs[0] as DefaultParameterValueAttribute : null;
                    if (stDefaultValAttr != null) {
                        stBuilder.Append(" [DefaultParameterValue=");
                        stBuilder.Append(stDefaultValAttr.Value != null ? stDefaultValAttr.Value.ToString() : "null");
                        stBuilder.Append("]");
                    }
                }
            }

            return stBuilder.ToString();
        }

        /// <summary>
        /// Like the other release checks, matches the attribute by full type name and reports true
        /// on the first match.
        /// </summary>
        private static bool IsItfReleased(Type type)
        {
            Debug.Assert(type != null);

            object[] attrs = type.GetCustomAttributes(false);
            if (attrs != null) {
                foreach (object attr in attrs) {
                    if (attr.GetType().FullName
                        == "_3S.ElreVia.Core.Components.ReleasedInterfaceAttribute") {
                        return true;
                    }
                }
            }
            return false;
        }

        private static bool IsDelegateReleased(Type type)
        {
            Debug.Assert(type != null);

            object[] attrs = type.GetCustomAttributes(false);
            if (attrs != null) {
                foreach (object attr in attrs) {
                    if (attr.GetType().FullName
                        == "_3S.ElreVia.Core.Components.ReleasedDelegateAttribute") {
                        return true;
                    }
                }
            }
            return false;
        }

        private static bool IsClassReleased(Type type)
        {
            Debug.Assert(type != null);

            object[] attrs = type.GetCustomAttributes(false);
            if (attrs != null) {
                foreach (object attr in attrs) {
                    if (attr.GetType().FullName
                        == "_3S.ElreVia.Core.Components.ReleasedClassAttribute") {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Checked per enum field in DumpTypeInfo; fields without the attribute are left out of
        /// ReleasedEnumMembers.
        /// </summary>
        private static bool IsEnumMemberReleased(FieldInfo fieldInfo)
        {
            Debug.Assert(fieldInfo != null);

            object[] attrs = fieldInfo.GetCustomAttributes(false);
            if (attrs != null) {
                foreach (object attr in attrs) {
                    if (attr.GetType().FullName
                        == "_3S.ElreVia.Core.Components.ReleasedEnumMemberAttribute") {
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
