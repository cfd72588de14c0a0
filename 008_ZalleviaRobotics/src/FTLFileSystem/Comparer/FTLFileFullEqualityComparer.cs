using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Zallevia.Robotics.FTLFileSystem.Comparer
{
    public class FTLFileFullEqualityComparer : IEqualityComparer<FTLFile>
    {
        public bool Equals(FTLFile file1, FTLFile file2)
        {
            if (file1 == null && file2 == null)
            {
                return true;
            }
            if (file1 == null | file2 == null)
            {
                return false;
            }
            if (file1.Size != file2.Size)
            {
                return false; //No need to check any further
            }
            if (!file1.Path.Equals(file2.Path, StringComparison.InvariantCultureIgnoreCase))
            {
                return false;
            }
            //Size is equal, now check the content of the streams
            if (CompareMemoryStreams(file1.Content, file2.Content))
            {
                return true;
            }
            return false;
        }

        public int GetHashCode(FTLFile fileBase)
        {
            var file = fileBase;
            int hCode = file.Path == null ? 0 : file.Path.ToLowerInvariant().GetHashCode();
            int hCode2 = Convert.ToInt32(file.Size).GetHashCode();
            return hCode ^ hCode2;
        }

        private bool CompareMemoryStreams(Stream stream1, Stream stream2)
        {
            if (stream1 == null && stream2 == null)
            {
                //Be aware when an CODE or VARS field is null we should assume an match has to be made (File might not exist or not be downloaded)
                return true;
            }
            if (stream1 == null || stream2 == null)
            {
                return false;
            }
            //When ElreVia projects are downloaded, some files contain streams that are empty or null - however they shouldn't be considered differing!
            if (!stream1.CanRead && stream2.CanRead && stream2.Length == 0)
            {
                return true;
            }
            if (!stream2.CanRead && stream1.CanRead && stream1.Length == 0)
            {
                return true;
            }
            try
            {
                if (stream1.Length != stream2.Length)
                {
                    return false;
                }
            }
            catch (ObjectDisposedException)
            {
                return false;
            }

            stream1.Seek(0, SeekOrigin.Begin);
            stream2.Seek(0, SeekOrigin.Begin);

            using (var ms1 = new MemoryStream()) using(var ms2 = new MemoryStream())
            {
                stream1.CopyTo(ms1);
                stream2.CopyTo(ms2);

                ms1.Seek(0, SeekOrigin.Begin);
                ms2.Seek(0, SeekOrigin.Begin);

                var bytes1 = ms1.ToArray();
                var bytes2 = ms2.ToArray();
                return bytes1.SequenceEqual(bytes2);
            }
        }
    }
}
