// Stand-in for the Firebase app SDK: the default app, its dependency check and the editor database URL.
using System.Threading.Tasks;

namespace Firebase
{
    public enum DependencyStatus
    {
        Available,
        UnavailableOther
    }

    public class FirebaseApp
    {
        public static FirebaseApp DefaultInstance { get; } = new FirebaseApp();

        /// <summary>Kept only; never contacted.</summary>
        internal string DatabaseUrl { get; set; }

        /// <summary>Nothing native is needed here, so the dependencies are always there.</summary>
        public static DependencyStatus CheckDependencies()
        {
            return DependencyStatus.Available;
        }

        public static Task<DependencyStatus> FixDependenciesAsync()
        {
            return Task.FromResult(CheckDependencies());
        }
    }
}

namespace Firebase.Unity.Editor
{
    public static class FirebaseEditorExtensions
    {
        public static void SetEditorDatabaseUrl(FirebaseApp app, string url)
        {
            app.DatabaseUrl = url;
        }
    }
}
