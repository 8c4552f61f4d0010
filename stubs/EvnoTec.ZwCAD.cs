// Stand-in for the CAD host's managed API (EvnoTec.ZwCAD.*): the application and its documents,
// colours, object ids and the drawing database, the drawing-view focus and the undo snapshots.
// There is no drawing view here, so what would act on it does nothing.
using System;

namespace EvnoTec.ZwCAD.ApplicationServices
{
    /// <summary>
    /// The CAD application.
    /// </summary>
    public static class Application
    {
        private static DocumentCollection mDocumentManager = new DocumentCollection();

        public static DocumentCollection DocumentManager
        {
            get { return mDocumentManager; }
        }
    }

    public delegate void ExecuteInApplicationContextCallback(object data);

    /// <summary>
    /// The open drawings, a new drawing at the start; the last one opened is the active one.
    /// </summary>
    public class DocumentCollection
    {
        private Document mActiveDocument = new Document();

        /// <summary>The active drawing.</summary>
        public Document MdiActiveDocument
        {
            get { return this.mActiveDocument; }
        }

        /// <summary>Opens the drawing file and makes it the active one.</summary>
        public Document Open(string fileName, bool forReadOnly)
        {
            this.mActiveDocument = new Document();
            return this.mActiveDocument;
        }

        /// <summary>Runs the callback; here the caller is already in the application context.</summary>
        public void ExecuteInApplicationContext(ExecuteInApplicationContextCallback callback, object data)
        {
            callback(data);
        }
    }

    /// <summary>
    /// An open drawing.
    /// </summary>
    public class Document
    {
        public DocumentLock LockDocument()
        {
            return new DocumentLock();
        }
    }

    /// <summary>
    /// A lock on a drawing, held until disposed.
    /// </summary>
    public class DocumentLock : IDisposable
    {
        /// <summary>Nothing else works on the drawing here, so there is nothing to release.</summary>
        public void Dispose()
        {
        }
    }

    /// <summary>
    /// Undo-list previews of the drawing.
    /// </summary>
    public static class Utilities
    {
        /// <summary>No drawing view to render here: no snapshot (IntPtr.Zero).</summary>
        public static IntPtr CreateUndoCommandSnapshot(int snapshotId, int width, int height)
        {
            return IntPtr.Zero;
        }

        /// <summary>No snapshot is ever made here, so there is none to release.</summary>
        public static void ReleaseUndoCommandSnapshot(IntPtr snapshot)
        {
        }

        /// <summary>Undo previews are off: there is no drawing view to take them from.</summary>
        public static bool IsUndoSnapshotOn()
        {
            return false;
        }
    }
}

namespace EvnoTec.ZwCAD.Colors
{
    /// <summary>
    /// A CAD colour: an RGB colour.
    /// </summary>
    public class Color
    {
        public Color(System.Drawing.Color rgb)
        {
            this.Rgb = rgb;
        }

        public System.Drawing.Color Rgb { get; }
    }
}

namespace EvnoTec.ZwCAD.DatabaseServices
{
    /// <summary>
    /// Id of an object in a drawing database; the default value is Null.
    /// </summary>
    public struct ObjectId
    {
        public ObjectId(long value)
        {
            this.mValue = value;
        }

        public static ObjectId Null
        {
            get { return new ObjectId(); }
        }

        public static bool operator ==(ObjectId a, ObjectId b)
        {
            return a.mValue == b.mValue;
        }

        public static bool operator !=(ObjectId a, ObjectId b)
        {
            return a.mValue != b.mValue;
        }

        public override bool Equals(object obj)
        {
            return obj is ObjectId && (ObjectId)obj == this;
        }

        public override int GetHashCode()
        {
            return this.mValue.GetHashCode();
        }

        private long mValue;
    }

    /// <summary>
    /// A drawing's database: the ids of its fixed linetypes.
    /// </summary>
    public class Database
    {
        public ObjectId ByLayerLinetype { get; set; }
        public ObjectId ByBlockLinetype { get; set; }
        public ObjectId ContinuousLinetype { get; set; }
    }
}

namespace EvnoTec.ZwCAD.Internal
{
    public static class Utils
    {
        /// <summary>No drawing view here to give the focus to.</summary>
        public static void SetFocusToDwgView()
        {
        }
    }
}
