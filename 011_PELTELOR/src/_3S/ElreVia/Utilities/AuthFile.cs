/*
 * Wraps System.IO.File with versions that keep a detached signature file, named by appending
 * ".p7s" to a data file's path. The static hooks on AuthFileStream (ActionVerifyBytes,
 * ActionCreateSignatureFile, FuncSignBytes) switch this on: when a hook is null, each wrapper
 * falls back to the plain File call. Reads pass the whole file and its signature to
 * ActionVerifyBytes before returning the bytes or decoding them as text. Writes and appends build
 * the complete new content in memory, write it, then sign exactly those bytes, so the file and its
 * signature stay in step. Copy, Move, Replace and Delete carry the signature file along, and the
 * internal CheckAuthentication methods let AuthFileStream verify a file before it is opened for
 * reading.
 */
namespace _3S.ElreVia.Utilities
{
    using ICSharpCode.SharpZipLib.Checksum;
    using ICSharpCode.SharpZipLib.Zip;
    using ICSharpCode.SharpZipLib.Zip.Compression.Streams;
    using _3S.ElreVia.PInvoke;
    using System;
    using System.IO;
    using System.Linq;
    using System.Security.AccessControl;
    using System.Text;

    public class AuthFile
    {
        /// <summary>
        /// Suffix that turns a data file's path into its signature file's path, as in "a.xml"
        /// becoming "a.xml.p7s".
        /// </summary>
        public const string SIGNATURE_FILE_EXTENSION = ".p7s";

        #region --- public functinos------

        /// <summary>
        /// Takes the signature path itself and derives the data path by cutting the suffix off, so
        /// "a.xml.p7s" reads "a.xml" into bytesSigned. The signature bytes are returned. Either
        /// result stays null when its file does not exist, and no verification hook is called here.
        /// </summary>
        public static byte[] ReadAllSignatureBytes(String path, out byte[] bytesSigned)
        {
            bytesSigned = null;
            byte[] bytes = null;

            // The suffix must match exactly; for any other path the method throws before anything
            // is read.
            if (!path.EndsWith(SIGNATURE_FILE_EXTENSION))
            {
                throw new ArgumentException("Path is not valid for a signature file! Required extension: '.p7s'");
            }
            else
            {
                //read signed file data
                string stFileToSign = path.Substring(0, path.Length - SIGNATURE_FILE_EXTENSION.Length);
                if (File.Exists(stFileToSign))
                {
                    bytesSigned = File.ReadAllBytes(stFileToSign);
                }

                //read signature file data -> Check Sum
                if (File.Exists(path))
                {
                    bytes = File.ReadAllBytes(path);
                }
            }
            return bytes;
        }

        /// <summary>
        /// Writes signature bytes produced elsewhere, and only to a path that ends in the signature
        /// suffix.
        /// </summary>
        public static void WriteAllSignatureBytes(String path, byte[] bytes)
        {
            if (!path.EndsWith(SIGNATURE_FILE_EXTENSION))
            {
                throw new ArgumentException("Path is not valid for a signature file! Required extension: '.p7s'");
            }
            else
            {
                File.WriteAllBytes(path, bytes);
            }
        }
        
        /// <summary>
        /// With a verification hook set, the bytes are checked against their signature before they
        /// are returned; otherwise this is a plain read.
        /// </summary>
        public static byte[] ReadAllBytes(String path)
        {
            if (AuthFileStream.ActionVerifyBytes != null)
            {
                return AuthFile.VerifySignatureForFile(path);
            }
            return File.ReadAllBytes(path);
        }

        /// <summary>
        /// In the verified path the bytes come from VerifySignatureForFile and are decoded here,
        /// because File.ReadAllText would read the file a second time without checking it.
        /// </summary>
        public static String ReadAllText(String path, Encoding encoding)
        {
            if (AuthFileStream.ActionVerifyBytes != null)
            {
                byte[] array = VerifySignatureForFile(path);
                // With no encoding given, UTF-8 is assumed. A leading UTF-8 byte order mark (EF BB
                // BF) is skipped, but only when the array has at least four bytes. An encoding
                // passed in by the caller decodes all bytes as they are.
                if (encoding == null)
                {
                    encoding = System.Text.Encoding.UTF8;
                    if (array.Length > 3 &&
                        array[0] == 239 && array[1] == 187 && array[2] == 191)
                    {
                        return encoding.GetString(array, 3, array.Length - 3);
                    }
                }
                return encoding.GetString(array);
            }
            else if (encoding == null)
            {
                return File.ReadAllText(path);
            }
            else
            {
                return File.ReadAllText(path, encoding);
            }
        }

        public static String ReadAllText(String path)
        {
            return ReadAllText(path, null);
        }
        
        /// <summary>
        /// The verified bytes are split into lines by a StreamReader over a MemoryStream. That
        /// reader detects a byte order mark by default, so a BOM does not end up in the first line.
        /// </summary>
        public static String[] ReadAllLines(String path, Encoding encoding)
        {
            if (AuthFileStream.ActionVerifyBytes != null)
            {
                if (encoding == null) encoding = System.Text.Encoding.UTF8;
                var list = new LList<String>();
                byte[] toCheck = VerifySignatureForFile(path);
                using (var ms = new MemoryStream(toCheck, 0, toCheck.Length))
                using (var reader = new StreamReader(ms, encoding))
                {
                    var line  = reader.ReadLine();
                    while (line != null)
                    {
                        list.Add(line);
                        line = reader.ReadLine();
                    }
                }
                return list.ToArray();
            }
            else if (encoding == null)
            {
                return File.ReadAllLines(path);
            }
            else
            {
                return File.ReadAllLines(path, encoding);
            }
        }

        public static String[] ReadAllLines(String path)
        {
            return ReadAllLines(path, null);
        }
                
        /// <summary>
        /// Unlike the fallback File.ReadLines, which reads lazily, the verified path reads and
        /// checks the whole file at once and returns a finished list.
        /// </summary>
        public static System.Collections.Generic.IEnumerable<String> ReadLines(String path, Encoding encoding)
        {
            if (AuthFileStream.ActionVerifyBytes != null)
            {
                if (encoding == null) encoding = System.Text.Encoding.UTF8;
                var list = new LList<String>();
                byte[] toCheck = VerifySignatureForFile(path);
                using (var ms = new MemoryStream(toCheck, 0, toCheck.Length))
                using (var reader = new StreamReader(ms, encoding))
                {
                    var line = reader.ReadLine();
                    while (line != null)
                    {
                        list.Add(line);
                        line = reader.ReadLine();
                    }
                }
                return list;
            }
            else if (encoding == null)
            {
                return File.ReadLines(path);
            }
            else
            {
                return File.ReadLines(path, encoding);
            }
        }

        public static System.Collections.Generic.IEnumerable<String> ReadLines(String path)
        {
            return ReadLines(path, null);
        }
        
        /// <summary>
        /// The file is written before the hook is called, so the signature is always made from the
        /// bytes just stored.
        /// </summary>
        public static void WriteAllBytes(String stPath, byte[] bytes)
        {
            File.WriteAllBytes(stPath, bytes);
            if (AuthFileStream.ActionCreateSignatureFile != null)
            {
                AuthFileStream.ActionCreateSignatureFile(stPath, bytes);
            }
        }

        /// <summary>
        /// The signing path needs non-empty contents and a creation hook. There the text is encoded
        /// once, and those exact bytes are both written and signed. Encoding.UTF8.GetBytes adds no
        /// byte order mark. Null or empty contents go through the plain File call, so no signature
        /// is written for them.
        /// </summary>
        public static void WriteAllText(String path, String contents, Encoding encoding)
        {
            if (contents != null && contents.Length > 0 && AuthFileStream.ActionCreateSignatureFile != null)
            {
                if(encoding == null) encoding = System.Text.Encoding.UTF8;
                byte[] b = encoding.GetBytes(contents);
                File.WriteAllBytes(path, b);
                AuthFile.CreateSignatureFile(path, b);
            }
            else if (encoding == null)
            {
                File.WriteAllText(path, contents);
            }
            else
            {
                File.WriteAllText(path, contents, encoding);
            }
        }

        public static void WriteAllText(String path, String contents)
        {
            WriteAllText(path, contents, null);
        }

        /// <summary>
        /// In the signing path the lines are joined with Environment.NewLine and no newline follows
        /// the last line. For example, on Windows {"a","b"} becomes the bytes of "a\r\nb". The
        /// plain fallback writes a newline after every line, the last one included.
        /// </summary>
        public static void WriteAllLines(String path, String[] contents, Encoding encoding)
        {
            if (contents != null && contents.Length > 0 && AuthFileStream.ActionCreateSignatureFile != null)
            {
                if (encoding == null) encoding = System.Text.Encoding.UTF8;
                using (var ms = new System.IO.MemoryStream())
                {
                    bool first = true;
                    foreach (String line in contents)
                    {
                        byte[] b = null;
                        // The first line is written bare and every later line gets the separator
                        // in front, which is how the trailing newline is avoided.
                        if (first)
                        {
                            b = encoding.GetBytes(line);
                            first = false;
                        }
                        else
                        {
                            b = encoding.GetBytes(Environment.NewLine + line);
                        }
                        ms.Write(b, 0, b.Length);
                    }
                    byte[] data = ms.ToArray();
                    File.WriteAllBytes(path, data);
                    AuthFile.CreateSignatureFile(path, data);
                }
            }
            else if (encoding == null)
            {
                File.WriteAllLines(path, contents);
            }
            else
            {
                File.WriteAllLines(path, contents, encoding);
            }
        }

        public static void WriteAllLines(String path, String[] contents)
        {
            WriteAllLines(path, contents, null);
        }

        /// <summary>
        /// The IList overloads copy the lines into an array and use the same logic as the array
        /// version.
        /// </summary>
        public static void WriteAllLines(String path, 
            System.Collections.Generic.IList<String> lines, Encoding encoding)
        {
            WriteAllLines(path, lines.ToArray(), encoding);
        }

        public static void WriteAllLines(String path,  System.Collections.Generic.IList<String> lines)
        {
            WriteAllLines(path, lines.ToArray(), null);
        }

        /// <summary>
        /// Both hooks must be set, because the existing content has to be checked before it is kept
        /// and the combined result has to be signed again. The file is rewritten in full rather
        /// than appended to, and the new signature covers all of it. Contents.Count() here counts
        /// the characters of the string.
        /// </summary>
        public static void AppendAllText(String path, String contents, Encoding encoding)
        {
            if (contents != null && contents.Count() > 0 
                                 && AuthFileStream.ActionVerifyBytes != null 
                                 && AuthFileStream.ActionCreateSignatureFile != null)
            {
                if (encoding == null) encoding = System.Text.Encoding.UTF8;
                using (var ms = new System.IO.MemoryStream())
                {
                    // Verify existing file and add to memory
                    byte[] b = null; 
                    
                    // A missing file starts from empty content, so the result holds only the new
                    // text.
                    if (File.Exists(path))
                    {
                        b = VerifySignatureForFile(path);
                        if (b != null && b.Length > 0)
                        {
                            ms.Write(b, 0, b.Length);
                        }
                    }

                    // Add new contents incl sign and write file
                    b = encoding.GetBytes(contents);
                    ms.Write(b, 0, b.Length);
                    byte[] data = ms.ToArray();
                    File.WriteAllBytes(path, data);
                    AuthFile.CreateSignatureFile(path, data);
                }
            }
            else if (encoding == null)
            {
                File.AppendAllText(path, contents);
            }
            else
            {
                File.AppendAllText(path, contents, encoding);
            }
        }

        public static void AppendAllText(String path, String contents)
        {
            AppendAllText(path, contents, null);
        }

        /// <summary>
        /// New lines are added after the verified existing bytes, and then the whole file is
        /// rewritten and signed again.
        /// </summary>
        public static void AppendAllLines(String path, System.Collections.Generic.IEnumerable<String> contents, Encoding encoding)
        {
            if (contents != null && contents.Count() > 0 
                                 && AuthFileStream.ActionVerifyBytes != null
                                 && AuthFileStream.ActionCreateSignatureFile != null)
            {
                if (encoding == null) encoding = System.Text.Encoding.UTF8;
                using (var ms = new System.IO.MemoryStream())
                {
                    if (File.Exists(path))
                    {
                        // Verify existing file and add to memory
                        byte[] bytes = VerifySignatureForFile(path);
                        if (bytes != null && bytes.Length > 0)
                            ms.Write(bytes, 0, bytes.Length);
                    }

                    // Add new contents incl sign and write file
                    foreach (String line in contents)
                    {
                        byte[] b = null;
                        // The stream position tells whether anything is there yet. If the existing
                        // file has bytes, the first new line also gets a separator: existing "x"
                        // plus {"y"} becomes "x" + NewLine + "y". In an empty or missing file the
                        // first line has no separator.
                        if (ms.Position == 0)
                            b = encoding.GetBytes(line);
                        else
                            b = encoding.GetBytes(Environment.NewLine + line);
                        ms.Write(b, 0, b.Length);
                    }
                    byte[] data = ms.ToArray();
                    File.WriteAllBytes(path, data);
                    AuthFile.CreateSignatureFile(path, data);
                }
            }
            else if (encoding == null)
            {
                File.AppendAllLines(path, contents);
            }
            else
            {
                File.AppendAllLines(path, contents, encoding);
            }
        }

        /// <summary>
        /// This overload passes UTF-8 explicitly instead of null, so its fallback also goes to the
        /// File overload that takes an encoding.
        /// </summary>
        public static void AppendAllLines(String path, System.Collections.Generic.IEnumerable<String> contents)
        {
            AppendAllLines(path, contents, System.Text.Encoding.UTF8);
        }

        /// <summary>
        /// The data file is copied first. The signature follows only when the creation hook is set
        /// and a source signature exists, and it overwrites any destination signature whatever
        /// overwrite says. Any failure on the signature is swallowed, so the outcome of the data
        /// copy stands.
        /// </summary>
        public static void Copy(String sourceFileName, String destFileName, bool overwrite)
        {
            File.Copy(sourceFileName, destFileName, overwrite);
            if (AuthFileStream.ActionCreateSignatureFile != null)
            {
                try
                {
                    String stFromSignatureFile = AuthFile.GetSignatureFileName(sourceFileName);
                    if (File.Exists(stFromSignatureFile))
                    {
                        String stToSignatureFile = AuthFile.GetSignatureFileName(destFileName);
                        File.Copy(stFromSignatureFile, stToSignatureFile, true);
                    }
                }
                catch { }
            }
        }

        public static void Copy(String sourceFileName, String destFileName)
        {
            AuthFile.Copy(sourceFileName, destFileName, false);
        }

        /// <summary>
        /// The move works like Copy: the data file moves first, its signature moves only when the
        /// creation hook is set, and errors on the signature are ignored.
        /// </summary>
        public static void Move(String sourceFileName, String destFileName)
        {
            File.Move(sourceFileName, destFileName);
            if (AuthFileStream.ActionCreateSignatureFile != null)
            {
                try
                {
                    String stFromSignatureFile = AuthFile.GetSignatureFileName(sourceFileName);
                    if (File.Exists(stFromSignatureFile))
                    {
                        String stToSignatureFile = AuthFile.GetSignatureFileName(destFileName);
                        File.Move(stFromSignatureFile, stToSignatureFile);
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// The signature is removed whether or not any hook is set. When the path is itself a
        /// signature file (checked without regard to case), no ".p7s.p7s" file is looked for.
        /// Errors on the signature are swallowed.
        /// </summary>
        public static void Delete(String stPath)
        {
            File.Delete(stPath);
            try
            {
                if (!stPath.ToLowerInvariant().EndsWith(SIGNATURE_FILE_EXTENSION))
                {
                    File.Delete(AuthFile.GetSignatureFileName(stPath));
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Once the data file is replaced, the source signature is copied over the destination's
        /// signature and then deleted, because the source data file no longer exists under its old
        /// name.
        /// </summary>
        public static void Replace(String sourceFileName,
                                   String destinationFileName,
                                   String destinationBackupFileName)
        {
            File.Replace(sourceFileName, destinationFileName, destinationBackupFileName);
            if (AuthFileStream.ActionCreateSignatureFile != null)
            {
                try
                {
                    String stFromSignatureFile = AuthFile.GetSignatureFileName(sourceFileName);
                    if (File.Exists(stFromSignatureFile))
                    {
                        String stToSignatureFile = AuthFile.GetSignatureFileName(destinationFileName);
                        File.Copy(stFromSignatureFile, stToSignatureFile, true);
                        File.Delete(stFromSignatureFile);
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// All Create overloads use FileMode.Create, which truncates an existing file, and return
        /// an AuthFileStream, not a FileStream.
        /// </summary>
        public static AuthFileStream Create(String stPath)
        {
            return AuthFile.Open(stPath, FileMode.Create, FileAccess.ReadWrite);
        }
        
        public static AuthFileStream Create(String stPath, int nBufferSize)
        {
            return AuthFile.Open(stPath, FileMode.Create, FileAccess.ReadWrite, FileShare.None, nBufferSize);
        }
        
        public static AuthFileStream Create(String stPath, int nBufferSize, FileOptions options)
        {
            return AuthFile.Open(stPath, FileMode.Create, FileAccess.ReadWrite, FileShare.None, nBufferSize, options);
        }
        
        /// <summary>
        /// The overload that takes FileSecurity passes FileSystemRights.FullControl in place of a
        /// FileAccess value.
        /// </summary>
        public static AuthFileStream Create(String path, 
                                    int bufferSize,
                                    FileOptions options, 
                                    FileSecurity fileSecurity)
        {
            return new AuthFileStream(path, FileMode.Create, FileSystemRights.FullControl, FileShare.None, bufferSize, options, fileSecurity);
        }
        
        public static AuthFileStream OpenRead(String stPath)
        {
            return new AuthFileStream(stPath, FileMode.Open, FileAccess.Read);
        }

        /// <summary>
        /// Because of FileMode.Create, an existing file is truncated, not opened for overwriting.
        /// </summary>
        public static AuthFileStream OpenWrite(String stPath)
        {
            return new AuthFileStream(stPath, FileMode.Create, FileAccess.Write);
        }

        public static AuthFileStream Open(String stPath, FileMode mode)
        {
            return new AuthFileStream(stPath, mode);
        }

        public static AuthFileStream Open(String stPath, FileMode mode, FileAccess access)
        {
            return new AuthFileStream(stPath, mode, access);
        }
        
        public static AuthFileStream Open(String stPath, FileMode mode, FileAccess access, FileShare share)
        {
            return new AuthFileStream(stPath, mode, access, share);
        }
        
        public static AuthFileStream Open(String stPath, FileMode mode, FileAccess access, FileShare share, int nBufferSize)
        {
            return new AuthFileStream(stPath, mode, access, share, nBufferSize);
        }
        
        public static AuthFileStream Open(String stPath, FileMode mode, FileAccess access, FileShare share, int nBufferSize, FileOptions options)
        {
            return new AuthFileStream(stPath, mode, access, share, nBufferSize, options);
        }
        
        /// <summary>
        /// A null or empty path gives an empty string, not a signature path.
        /// </summary>
        public static String GetSignatureFileName(String stPath)
        {
            if (!String.IsNullOrEmpty(stPath))
            {
                return stPath + SIGNATURE_FILE_EXTENSION;
            }
            return String.Empty;
        }

        public static void PackIntoZip(String stZipFile, String[] arrFiles, String[] arrNames)
        {
            PackIntoZip(stZipFile, arrFiles, arrNames, 6);
        }

        /// <summary>
        /// Each arrFiles[i] is stored under the entry name arrNames[i], so arrNames needs at least
        /// as many items as arrFiles. The archive is written through an AuthFileStream, not a plain
        /// file stream. Each source file is read whole into memory, so its length must fit in an
        /// int.
        /// </summary>
        public static void PackIntoZip(String stZipFile, String[] arrFiles, String[] arrNames, int nCompressionLevel)
        {
            Crc32 crc32 = new Crc32();
            int nFilesZipped = 0;
            int nFiles = 0;
            using (AuthFileStream wr = AuthFile.Create(stZipFile))
            using (ZipOutputStream zip3 = new ZipOutputStream(wr))
            {
                zip3.SetLevel(nCompressionLevel);
                foreach (String stFile in arrFiles)
                {
                    using (FileStream fileStream = File.OpenRead(stFile))
                    {
                        // Despite its name, nFiles holds the current file's length in bytes and is
                        // reused for every entry.
                        nFiles = (int) fileStream.Length;
                        byte[] abFiles = new byte[nFiles];
                        fileStream.Read(abFiles, 0, nFiles);
                        String stTargetInZip = arrNames[nFilesZipped];

                        ZipEntry zipEntry = new ZipEntry(stTargetInZip);
                        // Any character above 127 in the entry name sets the Unicode text flag, so
                        // the name is stored as UTF-8; plain ASCII names leave the flag off.
                        for (int i = 0; i < stTargetInZip.Length; i++)
                        {
                            if (stTargetInZip[i] > 127)
                            {
                                zipEntry.IsUnicodeText = true;
                                break;
                            }
                        }
                        zipEntry.DateTime = File.GetLastWriteTime(stFile);
                        // Size and CRC-32 are set on the entry before PutNextEntry, so the header
                        // holds their final values when it is written.
                        zipEntry.Size = nFiles;
                        crc32.Reset();
                        crc32.Update(abFiles);
                        zipEntry.Crc = crc32.Value;

                        zip3.PutNextEntry(zipEntry);
                        zip3.Write(abFiles, 0, nFiles);
                        nFilesZipped++;
                    }
                }
                // Finish writes the zip central directory while the underlying stream is still
                // open.
                zip3.Finish();
            }
        }

        #region Support File Security methods provided by System.IO.File [Date: 04.17.2011]

        /// <summary>
        /// These methods pass straight through to File and have no effect on signature files.
        /// </summary>
        public static FileSecurity GetAccessControl(String path)
        {
            return File.GetAccessControl(path);
        }
        
        public static FileSecurity GetAccessControl(String path, AccessControlSections includeSections)
        {
            return File.GetAccessControl(path, includeSections);
        }

        public static FileAttributes GetAttributes(String path)
        {
            return File.GetAttributes(path);
        }

        public static DateTime GetCreationTime(String path)
        {
            return File.GetCreationTime(path);
        }

        public static DateTime GetCreationTimeUtc(String path)
        {
            return File.GetCreationTimeUtc(path);
        }

        public static DateTime GetLastAccessTime(String path)
        {
            return File.GetLastAccessTime(path);
        }

        public static DateTime GetLastAccessTimeUtc(String path)
        {
            return File.GetLastAccessTimeUtc(path);
        }

        public static DateTime GetLastWriteTime(String path)
        {
            return File.GetLastWriteTime(path);
        }

        public static DateTime GetLastWriteTimeUtc(String path)
        {
            return File.GetLastWriteTimeUtc(path);
        }

        public static bool Exists(String stPath)
        {
            return File.Exists(stPath);
        }

        public static void SetAccessControl(String path, FileSecurity security)
        {
            File.SetAccessControl(path, security);
        }

        public static void SetAttributes(String path, FileAttributes fileAttributes)
        {
            File.SetAttributes(path, fileAttributes);
        }

        public static void SetCreationTime(String path, DateTime timestamp)
        {
            File.SetCreationTime(path, timestamp);
        }

        public static void SetCreationTimeUtc(String path, DateTime timestamp)
        {
            File.SetCreationTimeUtc(path, timestamp);
        }

        public static void SetLastAccessTime(String path, DateTime timestamp)
        {
            File.SetLastAccessTime(path, timestamp);
        }

        public static void SetLastAccessTimeUtc(String path, DateTime timestamp)
        {
            File.SetLastAccessTimeUtc(path, timestamp);
        }

        public static void SetLastWriteTime(String path, DateTime timestamp)
        {
            File.SetLastWriteTime(path, timestamp);
        }

        public static void SetLastWriteTimeUtc(String path, DateTime timestamp)
        {
            File.SetLastWriteTimeUtc(path, timestamp);
        }

        #endregion        

        #endregion

        #region --- interns ---

        /// <summary>
        /// Called by AuthFileStream while it opens a file. Verification happens only when the hook
        /// is set, the file exists, and the mode reads existing content: Append, or Open or
        /// OpenOrCreate with anything other than write-only access. Create, CreateNew and Truncate
        /// discard the content, so nothing is checked for them. The verified bytes are returned;
        /// otherwise the result is null.
        /// </summary>
        internal static byte[] CheckAuthentication(AuthFileStream afs, String stPath, FileMode mode, FileAccess access)
        {
            if (AuthFileStream.ActionVerifyBytes != null && File.Exists(stPath))
            {
                if ((mode == FileMode.Append) ||
                   (mode == FileMode.Open && access != FileAccess.Write) ||
                    mode == FileMode.OpenOrCreate && access != FileAccess.Write)
                {
                    // A share mode that lets others write is refused, because others could then
                    // change the file after it has been verified.
                    if((afs.Share & FileShare.Write) == FileShare.Write)
                        throw new InvalidOperationException(String.Format(Strings.SharedFileAccessDenied, stPath));                
                    return AuthFile.VerifySignatureForFile(stPath);
                }
            }
            return null;
        }
        
        /// <summary>
        /// Same rules as CheckAuthentication, but for paths handled through LongPathFile. Nothing
        /// is returned; the result is whatever ActionVerifyBytes does.
        /// </summary>
        internal static void CheckAuthenticationLongPath(String stPath, FileMode mode, FileAccess access, FileShare share)
        {
            if (AuthFileStream.ActionVerifyBytes != null && LongPathFile.Exists(stPath))
            {
                if ((mode == FileMode.Append) ||
                   (mode == FileMode.Open && access != FileAccess.Write) ||
                    mode == FileMode.OpenOrCreate && access != FileAccess.Write)
                {
                    if ((share & FileShare.Write) == FileShare.Write)
                        throw new InvalidOperationException(String.Format(Strings.SharedFileAccessDenied, stPath));
                    String stFilePath = stPath;
                    // Without a signature file, an empty array is passed to the hook, where the
                    // short-path verifier passes null.
                    byte[] bytesSigned = new byte[0];
                    String stSignatureFile = AuthFile.GetSignatureFileName(stFilePath);
                    if (LongPathFile.Exists(stSignatureFile))
                    {
                        bytesSigned = LongPathFile.ReadAllBytes(stSignatureFile, true);
                    }

                    byte[] bytesToCheck = LongPathFile.ReadAllBytes(stPath, true);
                    AuthFileStream.ActionVerifyBytes(stPath, bytesToCheck, bytesSigned);
                }
            }
        }

        /// <summary>
        /// The creation hook must be set even when the long-path branch is taken, since that flag
        /// decides whether signing happens at all.
        /// </summary>
        private static void CreateSignatureFile(String stFileToSign, byte[] bytesToSign)
        {
            if (AuthFileStream.ActionCreateSignatureFile != null)
            {
                // sign data
                String stSignatureFile = AuthFile.GetSignatureFileName(stFileToSign);
                // A signature path of 260 characters or more is past the classic Windows MAX_PATH
                // limit. In that case FuncSignBytes produces the signature and LongPathFile writes
                // it. For example, a 256-character data path gives a 260-character signature path
                // and takes this branch.
                if (stSignatureFile.Length >= 260)
                {
                    byte[] bytesSignature = AuthFileStream.FuncSignBytes(stFileToSign, bytesToSign);
                    using (AuthFileStream afs = LongPathFile.Open(stSignatureFile, FileMode.Create, FileAccess.Write, FileShare.None, 0, default(FileFlagsAndAttributes), true))
                    {
                        afs.Write(bytesSignature, 0, bytesSignature.Length);
                    }
                }
                else
                {
                    AuthFileStream.ActionCreateSignatureFile(stFileToSign, bytesToSign);
                }
            }
        }

        /// <summary>
        /// Shared by every verified read. It collects the signature bytes and the file bytes, each
        /// left null when its file is missing, and always calls ActionVerifyBytes. Callers check
        /// that the hook is set before calling. The bytes checked are the bytes returned, and they
        /// are null when the data file does not exist.
        /// </summary>
        private static byte[] VerifySignatureForFile(String stFileToCheck)
        {
            byte[] bytesSigned = null;
            byte[] bytesToCheck = null;

            //read signature file data -> Check Sum
            String stSignatureFile = AuthFile.GetSignatureFileName(stFileToCheck);
            if (File.Exists(stSignatureFile))
            {
                bytesSigned = File.ReadAllBytes(stSignatureFile);
            }

            //read signed file data
            if (File.Exists(stFileToCheck))
            {
                // FileShare.ReadWrite lets the check read a file that another handle still has
                // open for writing, as can happen while AuthFileStream is opening it.
                using (FileStream fileStream = File.Open(stFileToCheck, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    bytesToCheck = new Byte[fileStream.Length];
                    int toread=bytesToCheck.Length;
                    int off = 0;
                    // Stream.Read may return fewer bytes than asked for, so the loop keeps going
                    // until the array is full. If the file shrinks while being read, the loop
                    // stops at end of file and the rest of the array stays zero.
                    while (toread > 0)
                    {
                        int read = fileStream.Read(bytesToCheck, off, toread);
                        if (read == 0)
                            break;
                        off += read;
                        toread -= read;
                    }
                }

            }
            AuthFileStream.ActionVerifyBytes(stFileToCheck, bytesToCheck, bytesSigned);

            return bytesToCheck;
        }

        #endregion
    }
}
