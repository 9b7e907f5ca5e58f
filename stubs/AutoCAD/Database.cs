// Stand-in for the CAD host's .NET API (Autodesk.AutoCAD.DatabaseServices): the in-memory drawing
// and its nested transactions. The objects a transaction adds or erases, its extension dictionaries
// and dictionary entries are undone when it, or a transaction around it, is aborted or disposed
// without a commit (other property changes are not).
using System;
using System.Collections.Generic;
using Autodesk.AutoCAD.Interop.Common;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public class Database
    {
        readonly SortedDictionary<long, DBObject> objects = new SortedDictionary<long, DBObject>();
        long nextHandle = 1;

        internal Database()
        {
            TransactionManager = new TransactionManager();
            CurrentSpaceId = AddDBObject(new BlockTableRecord());
        }

        internal AcadLayersClass Layers { get; } = new AcadLayersClass();

        /// <summary>
        /// The model space.
        /// </summary>
        public ObjectId CurrentSpaceId { get; }

        public TransactionManager TransactionManager { get; }

        /// <summary>
        /// Every object in the drawing, in handle order.
        /// </summary>
        public IEnumerable<DBObject> Objects
        {
            get { return objects.Values; }
        }

        /// <summary>
        /// Adds the object for good, whatever transaction is open.
        /// </summary>
        public ObjectId AddDBObject(DBObject obj)
        {
            if (obj.Database != null)
                throw new InvalidOperationException("The object is already in a database.");
            long handle = nextHandle++;
            obj.Database = this;
            obj.ObjectId = new ObjectId(this, new Handle(handle));
            objects.Add(handle, obj);
            return obj.ObjectId;
        }

        public ObjectId GetObjectId(bool createIfNotFound, Handle handle, int reserved)
        {
            DBObject obj = Find(handle);
            return obj == null ? ObjectId.Null : obj.ObjectId;
        }

        internal DBObject Find(Handle handle)
        {
            objects.TryGetValue(handle.Value, out DBObject obj);
            return obj;
        }

        /// <summary>
        /// Adds the object as part of the innermost open transaction.
        /// </summary>
        internal ObjectId Add(DBObject obj)
        {
            ObjectId id = AddDBObject(obj);
            OnUndo(() => objects.Remove(id.Handle.Value));
            return id;
        }

        internal void Erase(ObjectId id)
        {
            DBObject obj = Find(id.Handle);
            if (obj == null)
                return;
            objects.Remove(id.Handle.Value);
            OnUndo(() => objects.Add(id.Handle.Value, obj));
        }

        /// <summary>
        /// Records how to undo a change, if a transaction is open.
        /// </summary>
        internal void OnUndo(Action undo)
        {
            TransactionManager.Top?.Undo.Add(undo);
        }
    }

    public class TransactionManager
    {
        readonly List<Transaction> open = new List<Transaction>();

        internal TransactionManager()
        {
        }

        internal Transaction Top
        {
            get { return open.Count == 0 ? null : open[open.Count - 1]; }
        }

        /// <summary>
        /// Starts a transaction; started while another is open, it is that one's child.
        /// </summary>
        public Transaction StartTransaction()
        {
            Transaction transaction = new Transaction(this);
            open.Add(transaction);
            return transaction;
        }

        internal void End(Transaction transaction)
        {
            open.Remove(transaction);
        }
    }

    public class Transaction : IDisposable
    {
        readonly TransactionManager manager;
        bool ended;

        internal Transaction(TransactionManager manager)
        {
            this.manager = manager;
        }

        internal List<Action> Undo { get; } = new List<Action>();

        public DBObject GetObject(ObjectId id, OpenMode mode)
        {
            return GetObject(id, mode, false);
        }

        public DBObject GetObject(ObjectId id, OpenMode mode, bool openErased)
        {
            if (ended)
                throw new InvalidOperationException("The transaction has ended.");
            DBObject obj = id.IsNull ? null : id.Database.Find(id.Handle);
            if (obj == null)
                throw new InvalidOperationException("No object with handle " + id.Handle + " in the drawing.");
            return obj;
        }

        /// <summary>
        /// The object was added to the drawing when it was appended or set; this only checks that.
        /// </summary>
        public void AddNewlyCreatedDBObject(DBObject obj, bool add)
        {
            if (obj.Database == null)
                throw new InvalidOperationException("The object is not in a database.");
        }

        /// <summary>
        /// Keeps the changes; a nested transaction hands them to its parent, which may still undo
        /// them.
        /// </summary>
        public void Commit()
        {
            if (ended)
                throw new InvalidOperationException("The transaction has ended.");
            if (manager.Top != this)
                throw new InvalidOperationException("A nested transaction is still open.");
            ended = true;
            manager.End(this);
            manager.Top?.Undo.AddRange(Undo);
        }

        /// <summary>
        /// Aborts the open nested transactions, then undoes this one's changes, latest first.
        /// </summary>
        public void Abort()
        {
            if (ended)
                return;
            while (manager.Top != this)
                manager.Top.Abort();
            ended = true;
            manager.End(this);
            for (int i = Undo.Count - 1; i >= 0; i--)
                Undo[i]();
        }

        public void Dispose()
        {
            Abort();
        }
    }
}
