// Stand-in for the Room binding (Android.Arch.Persistence.Room, Android.Arch.Persistence.Db) that Selrania.Metrics.Binding's MetricsDatabase derives from: no Java VM stands behind it.
using System;
using Android.Runtime;

namespace Android.Arch.Persistence.Room
{
    /// <summary>
    /// Only the abstract members are kept here; Room's RoomDatabase also has query and transaction
    /// methods.
    /// </summary>
    public abstract class RoomDatabase : Java.Lang.Object
    {
        protected RoomDatabase(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
        public abstract void ClearAllTables();
        protected abstract InvalidationTracker CreateInvalidationTracker();
        protected abstract Db.ISupportSQLiteOpenHelper CreateOpenHelper(DatabaseConfiguration configuration);
    }

    public class InvalidationTracker : Java.Lang.Object
    {
        protected InvalidationTracker(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
    }

    public class DatabaseConfiguration : Java.Lang.Object
    {
        protected DatabaseConfiguration(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
    }
}

namespace Android.Arch.Persistence.Db
{
    public interface ISupportSQLiteOpenHelper : IJavaObject { }
}
