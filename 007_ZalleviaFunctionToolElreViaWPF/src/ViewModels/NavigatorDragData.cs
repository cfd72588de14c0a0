/*
 * Wraps a navigator drag payload through ReflectBase: the four properties are read through the
 * interface but written by member name, and the ObjectData field is read and written by name.
 * IsValid checks that each of those named members is available before they are used. ToArray and
 * Create turn the wrapped object into a binary archive and back, with Unicode text encoding used
 * when writing.
 */
using _3S.ElreVia.Core.Objects;
using _3S.ElreVia.NavigatorControl;
using Zallevia.ToolSuite.SDK;
using System;

namespace Zallevia.FunctionTool.ElreViaWPF.ViewModels
{
    public class NavigatorDragData : ReflectBase<INavigatorDragData>
    {
        public NavigatorDragData(INavigatorDragData obj) : base(obj) { }

        public bool IsValid
        {
            get
            {
                // True only when all four properties have both a getter and a setter available and
                // the ObjectData field exists, which the setters and ObjectData accessors below
                // depend on.
                return
                    IsPropertySetterAvail("SourceProcessHandle") &&
                    IsPropertySetterAvail("SourceProjectHandle") &&
                    IsPropertySetterAvail("SourceStructuredViewGuid") &&
                    IsPropertySetterAvail("ObjectGuids") &&
                    IsPropertyGetterAvail("SourceProcessHandle") &&
                    IsPropertyGetterAvail("SourceProjectHandle") &&
                    IsPropertyGetterAvail("SourceStructuredViewGuid") &&
                    IsPropertyGetterAvail("ObjectGuids") &&
                    IsFieldAvail("ObjectData")
                    ;
            }
        }

        public int SourceProcessHandle
        {
            get { return Obj.SourceProcessHandle; }
            set { SetPropertyValue("SourceProcessHandle", value); }
        }

        public int SourceProjectHandle
        {
            get { return Obj.SourceProjectHandle; }
            set { SetPropertyValue("SourceProjectHandle", value); }
        }

        public Guid SourceStructuredViewGuid
        {
            get { return Obj.SourceStructuredViewGuid; }
            set { SetPropertyValue("SourceStructuredViewGuid", value); }
        }

        public Guid[] ObjectGuids
        {
            get { return Obj.ObjectGuids; }
            set { SetPropertyValue("ObjectGuids", value); }
        }

        public byte[] ObjectData
        {
            // ObjectData is a field, not an interface member, so it is read by name and cast; a
            // non-byte[] value throws.
            get { return (byte[])GetFieldValue("ObjectData"); }
            set { SetFieldValue("ObjectData", value); }
        }

        public byte[] ToArray()
        {
            using (var stream = new _3S.ElreVia.Utilities.ChunkedMemoryStream())
            {
                var writer = ElreViaService.APEnvironment.CreateBinaryArchiveWriter();
                writer.Initialize(stream, System.Text.Encoding.Unicode);
                // The cast requires the wrapped object to also implement IArchivable; the bytes
                // are copied out before the stream is disposed.
                writer.Save((IArchivable)Obj);
                return stream.ToArray();
            }
        }

        public static NavigatorDragData Create(byte[] data)
        {
            using (var stream = new _3S.ElreVia.Utilities.ChunkedMemoryStream(data))
            {
                var reader = ElreViaService.APEnvironment.CreateBinaryArchiveReader();
                reader.Initialize(stream);
                // The loaded object must implement INavigatorDragData or the cast throws.
                return new NavigatorDragData((INavigatorDragData)reader.Load());
            }
        }

    }
}
