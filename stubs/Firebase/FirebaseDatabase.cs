// Stand-in for the Firebase Realtime Database SDK: a tree in memory, loaded from the JSON file named by FIREBASE_DATABASE.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;

namespace Firebase.Database
{
    public class FirebaseDatabase
    {
        internal readonly string Problem; // why reads fail; null when the file was read
        internal object Tree;

        private FirebaseDatabase(object tree, string problem)
        {
            Tree = tree;
            Problem = problem;
            RootReference = new DatabaseReference(this, new string[0]);
        }

        /// <summary>Reads the file anew on every access, so each scene sees the file then named.</summary>
        public static FirebaseDatabase DefaultInstance
        {
            get
            {
                string file = Environment.GetEnvironmentVariable("FIREBASE_DATABASE");
                if (string.IsNullOrEmpty(file) || !File.Exists(file))
                    return new FirebaseDatabase(null, "Firebase Database unreachable: no file '" + file + "' (FIREBASE_DATABASE)");
                using (JsonDocument document = JsonDocument.Parse(File.ReadAllText(file)))
                {
                    return new FirebaseDatabase(DataTree.FromJson(document.RootElement), null);
                }
            }
        }

        public DatabaseReference RootReference { get; }
    }

    /// <summary>
    /// The event data here carry nothing, while the SDK's ChildChangedEventArgs give the changed
    /// child's snapshot and any error.
    /// </summary>
    public class ChildChangedEventArgs : EventArgs
    {
    }

    public class DatabaseReference
    {
        private readonly FirebaseDatabase _database;
        private readonly string[] _path;

        internal DatabaseReference(FirebaseDatabase database, string[] path)
        {
            _database = database;
            _path = path;
        }

        public event EventHandler<ChildChangedEventArgs> ChildChanged;

        public DatabaseReference Child(string path)
        {
            string[] full = _path.Concat(DataTree.Split(path)).ToArray();
            return full.Length == 0 ? _database.RootReference : new DatabaseReference(_database, full);
        }

        /// <summary>
        /// The task returned here has already completed with a copy of the tree, where the SDK's
        /// task may finish later, after a read from the server.
        /// </summary>
        public Task<DataSnapshot> GetValueAsync()
        {
            if (_database.Problem != null)
                return Task.FromException<DataSnapshot>(new IOException(_database.Problem));
            lock (_database)
            {
                return Task.FromResult(new DataSnapshot(DataTree.Copy(DataTree.Find(_database.Tree, _path))));
            }
        }

        /// <summary>Sets each '/'-path value, then raises the root's ChildChanged once per top-level child touched.</summary>
        public Task UpdateChildrenAsync(IDictionary<string, object> update)
        {
            if (_database.Problem != null)
                return Task.FromException(new IOException(_database.Problem));
            var changed = new List<string>();
            lock (_database)
            {
                foreach (KeyValuePair<string, object> entry in update.ToList())
                {
                    string[] full = _path.Concat(DataTree.Split(entry.Key)).ToArray();
                    _database.Tree = DataTree.Set(_database.Tree, full, 0, DataTree.Normalize(entry.Value));
                    if (full.Length > 0 && !changed.Contains(full[0]))
                        changed.Add(full[0]);
                }
            }
            DatabaseReference root = _database.RootReference;
            // Only handlers on the root reference are called, and they get empty data, while in
            // the SDK the listeners on any reference hear changes to its own children.
            foreach (string child in changed)
                root.ChildChanged?.Invoke(root, new ChildChangedEventArgs());
            return Task.CompletedTask;
        }
    }

    public class DataSnapshot
    {
        private readonly object _node;

        internal DataSnapshot(object node)
        {
            _node = node;
        }

        /// <summary>long, double, string, bool, Dictionary&lt;string, object&gt;, List&lt;object&gt;; null when missing.</summary>
        public object Value => _node;

        public DataSnapshot Child(string path)
        {
            return new DataSnapshot(DataTree.Find(_node, DataTree.Split(path)));
        }

        public string GetRawJsonValue()
        {
            return _node == null ? null : JsonSerializer.Serialize(_node);
        }
    }
}
