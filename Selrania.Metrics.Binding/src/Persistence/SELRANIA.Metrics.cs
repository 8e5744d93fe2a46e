/*
 * Exposes three Java classes to .NET through JNI: an abstract Room database with two DAO
 * accessors, its concrete implementation class, and a sealed metric class. Each managed type
 * resolves its Java class on demand through class_ref, caches method IDs in static fields on first
 * use, and forwards calls to the Java object behind Handle. Calls from Java into managed overrides
 * go through the static Get...Handler methods, which build and cache a delegate around the
 * matching n_ method. That method recovers the managed peer from the native pointer and turns its
 * result back into a JNI handle. MetricsDatabaseInvoker gives the abstract type a concrete class
 * whose overrides call straight into Java.
 */
using System;
using Android.Runtime;

namespace Com.Selrania.Metrics.Persistence {
	/// <summary>
	/// DoNotGenerateAcw=true tells the Xamarin.Android build not to emit a Java wrapper class for
	/// this type, because the Java class named here is expected to exist already.
	/// </summary>
	[global::Android.Runtime.Register ("com/selrania/metrics/persistence/MetricsDatabase", DoNotGenerateAcw=true)]
	public abstract class MetricsDatabase : global::Android.Arch.Persistence.Room.RoomDatabase {
		/// <summary>
		/// Filled in through the ref parameter of JNIEnv.FindClass in class_ref. The new modifier
		/// gives this class its own cache rather than sharing one with RoomDatabase.
		/// </summary>
		internal new static IntPtr java_class_handle;
		/// <summary>
		/// Creates a new Java object for this managed instance. The base constructor receives
		/// IntPtr.Zero, so no Java peer exists until SetHandle runs below.
		/// </summary>
		[Register (".ctor", "()V", "")]
		public unsafe MetricsDatabase ()
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero Handle means a Java peer is already attached, and creating a second one
			// would leave two Java objects behind a single managed object.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// For a managed subclass, the Java instance must be of that subclass's own Java
				// type. Creation therefore goes by GetType() and the signature instead of by this
				// class's cached constructor ID, so a subclass Foo yields
				// StartCreateInstance(typeof(Foo), "()V").
				if (GetType () != typeof (MetricsDatabase)) {
					SetHandle (
							global::Android.Runtime.JNIEnv.StartCreateInstance (GetType (), "()V"),
							JniHandleOwnership.TransferLocalRef);
					// Creation is split into start and finish so that SetHandle binds the
					// allocated object to this managed instance before the Java constructor is
					// invoked.
					global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, "()V");
					return;
				}

				// The constructor's method ID is looked up once and then reused by every later
				// construction of this exact type.
				if (id_ctor == IntPtr.Zero)
					id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
				SetHandle (
						global::Android.Runtime.JNIEnv.StartCreateInstance (class_ref, id_ctor),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor);
			} finally {
			}
		}

		/// <summary>
		/// Holds the delegate built by GetEventDaoHandler, so it is created at most once per
		/// process.
		/// </summary>
		static Delegate cb_eventDao;
#pragma warning disable 0169
		/// <summary>
		/// Named as the third argument of the Register attribute on EventDao. It supplies the
		/// callback that the Java method eventDao is bound to when a managed subclass overrides it.
		/// </summary>
		static Delegate GetEventDaoHandler ()
		{
			if (cb_eventDao == null)
				cb_eventDao = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_EventDao);
			return cb_eventDao;
		}

		/// <summary>
		/// Entry point from Java. DoNotTransfer is used because native__this belongs to the Java
		/// caller, so the managed peer must not release it.
		/// </summary>
		static IntPtr n_EventDao (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Selrania.Metrics.Persistence.MetricsDatabase __this = global::Java.Lang.Object.GetObject<global::Com.Selrania.Metrics.Persistence.MetricsDatabase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The managed result is converted into a new local reference, which is the form a JNI
			// method returns to Java.
			return JNIEnv.ToLocalJniHandle (__this.EventDao ());
		}
#pragma warning restore 0169

		/// <summary>
		/// <para>Método responsável por retornar uma instância da classe <see cref="T:Com.Selrania.Metrics.Persistence.Event.IEventDao" />. </para>
		/// </summary>
		/// <returns>
		/// <para>Retorna uma instância da classe <see cref="T:Com.Selrania.Metrics.Persistence.Event.IEventDao" /></para>
		/// </returns>
		[Register ("eventDao", "()Lcom/selrania/metrics/persistence/Event$EventDao;", "GetEventDaoHandler")]
		public abstract global::Com.Selrania.Metrics.Persistence.Event.IEventDao EventDao ();

		/// <summary>
		/// Delegate cache for the metaDao callback, following the same create-once pattern as
		/// cb_eventDao.
		/// </summary>
		static Delegate cb_metaDao;
#pragma warning disable 0169
		/// <summary>
		/// Supplies the callback bound to the Java method metaDao, as named in the Register
		/// attribute on MetaDao.
		/// </summary>
		static Delegate GetMetaDaoHandler ()
		{
			if (cb_metaDao == null)
				cb_metaDao = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_MetaDao);
			return cb_metaDao;
		}

		/// <summary>
		/// Looks up the managed peer without taking ownership of the reference, calls its MetaDao
		/// override and hands the result back as a local reference.
		/// </summary>
		static IntPtr n_MetaDao (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Selrania.Metrics.Persistence.MetricsDatabase __this = global::Java.Lang.Object.GetObject<global::Com.Selrania.Metrics.Persistence.MetricsDatabase> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.MetaDao ());
		}
#pragma warning restore 0169

		/// <summary>
		/// <para>Método responsável por retornar uma instância da classe <see cref="T:Com.Selrania.Metrics.Persistence.Meta.IMetaDao" />. </para>
		/// </summary>
		/// <returns>
		/// <para>Retorna uma instância da classe <see cref="T:Com.Selrania.Metrics.Persistence.Meta.IMetaDao" />. </para>
		/// </returns>
		[Register ("metaDao", "()Lcom/selrania/metrics/persistence/Meta$MetaDao;", "GetMetaDaoHandler")]
		public abstract global::Com.Selrania.Metrics.Persistence.Meta.IMetaDao MetaDao ();

		/// <summary>
		/// The first access resolves the Java class and stores it in java_class_handle; later
		/// accesses return the stored handle without another lookup.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/selrania/metrics/persistence/MetricsDatabase", ref java_class_handle);
			}
		}

		/// <summary>
		/// Paired with ThresholdType. Overrides in subclasses compare the runtime type with
		/// ThresholdType to choose between virtual and nonvirtual Java calls.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (MetricsDatabase); }
		}

		/// <summary>
		/// Wraps an existing Java reference instead of creating one. The transfer value decides
		/// whether this wrapper takes ownership of javaReference.
		/// </summary>
		protected MetricsDatabase (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		static IntPtr id_ctor;
	}

	/// <summary>
	/// A concrete subclass of the abstract type. Each override makes an ordinary virtual JNI call,
	/// so the Java object's own implementation of the method runs.
	/// </summary>
	[global::Android.Runtime.Register ("com/selrania/metrics/persistence/MetricsDatabase", DoNotGenerateAcw=true)]
	internal class MetricsDatabaseInvoker : MetricsDatabase {

		public MetricsDatabaseInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}

		/// <summary>
		/// Returning the invoker type here keeps the runtime type equal to ThresholdType for
		/// wrappers of this class.
		/// </summary>
		protected override System.Type ThresholdType {
			get { return typeof (MetricsDatabaseInvoker); }
		}

		/// <summary>
		/// The ID is resolved against MetricsDatabase's class_ref. A method ID taken from the
		/// declaring class still dispatches virtually on any Java subclass instance.
		/// </summary>
		static IntPtr id_eventDao;
		[Register ("eventDao", "()Lcom/selrania/metrics/persistence/Event$EventDao;", "GetEventDaoHandler")]
		public override unsafe global::Com.Selrania.Metrics.Persistence.Event.IEventDao EventDao ()
		{
			if (id_eventDao == IntPtr.Zero)
				id_eventDao = JNIEnv.GetMethodID (class_ref, "eventDao", "()Lcom/selrania/metrics/persistence/Event$EventDao;");
			// TransferLocalRef hands the local reference returned by CallObjectMethod to the new
			// wrapper, which becomes responsible for releasing it.
			return global::Java.Lang.Object.GetObject<global::Com.Selrania.Metrics.Persistence.Event.IEventDao> (JNIEnv.CallObjectMethod  (Handle, id_eventDao), JniHandleOwnership.TransferLocalRef);
		}

		static IntPtr id_metaDao;
		[Register ("metaDao", "()Lcom/selrania/metrics/persistence/Meta$MetaDao;", "GetMetaDaoHandler")]
		public override unsafe global::Com.Selrania.Metrics.Persistence.Meta.IMetaDao MetaDao ()
		{
			if (id_metaDao == IntPtr.Zero)
				id_metaDao = JNIEnv.GetMethodID (class_ref, "metaDao", "()Lcom/selrania/metrics/persistence/Meta$MetaDao;");
			return global::Java.Lang.Object.GetObject<global::Com.Selrania.Metrics.Persistence.Meta.IMetaDao> (JNIEnv.CallObjectMethod  (Handle, id_metaDao), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Method ID cache for clearAllTables. The void call returns nothing, so no result needs
		/// converting.
		/// </summary>
		static IntPtr id_clearAllTables;
		[Register ("clearAllTables", "()V", "GetClearAllTablesHandler")]
		public override unsafe void ClearAllTables ()
		{
			if (id_clearAllTables == IntPtr.Zero)
				id_clearAllTables = JNIEnv.GetMethodID (class_ref, "clearAllTables", "()V");
			JNIEnv.CallVoidMethod  (Handle, id_clearAllTables);
		}

		/// <summary>
		/// Resolved lazily like the others; the returned tracker reference is owned by the wrapper
		/// that GetObject produces.
		/// </summary>
		static IntPtr id_createInvalidationTracker;
		[Register ("createInvalidationTracker", "()Landroid/arch/persistence/room/InvalidationTracker;", "GetCreateInvalidationTrackerHandler")]
		protected override unsafe global::Android.Arch.Persistence.Room.InvalidationTracker CreateInvalidationTracker ()
		{
			if (id_createInvalidationTracker == IntPtr.Zero)
				id_createInvalidationTracker = JNIEnv.GetMethodID (class_ref, "createInvalidationTracker", "()Landroid/arch/persistence/room/InvalidationTracker;");
			return global::Java.Lang.Object.GetObject<global::Android.Arch.Persistence.Room.InvalidationTracker> (JNIEnv.CallObjectMethod  (Handle, id_createInvalidationTracker), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// ID for the one-argument createOpenHelper overload, looked up once by its full JNI
		/// signature.
		/// </summary>
		static IntPtr id_createOpenHelper_Landroid_arch_persistence_room_DatabaseConfiguration_;
		[Register ("createOpenHelper", "(Landroid/arch/persistence/room/DatabaseConfiguration;)Landroid/arch/persistence/db/SupportSQLiteOpenHelper;", "GetCreateOpenHelper_Landroid_arch_persistence_room_DatabaseConfiguration_Handler")]
		protected override unsafe global::Android.Arch.Persistence.Db.ISupportSQLiteOpenHelper CreateOpenHelper (global::Android.Arch.Persistence.Room.DatabaseConfiguration p0)
		{
			if (id_createOpenHelper_Landroid_arch_persistence_room_DatabaseConfiguration_ == IntPtr.Zero)
				id_createOpenHelper_Landroid_arch_persistence_room_DatabaseConfiguration_ = JNIEnv.GetMethodID (class_ref, "createOpenHelper", "(Landroid/arch/persistence/room/DatabaseConfiguration;)Landroid/arch/persistence/db/SupportSQLiteOpenHelper;");
			// The single argument lives in stack memory for this call only. That is enough because
			// the JNI call reads __args before it returns.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			return global::Java.Lang.Object.GetObject<global::Android.Arch.Persistence.Db.ISupportSQLiteOpenHelper> (JNIEnv.CallObjectMethod (Handle, id_createOpenHelper_Landroid_arch_persistence_room_DatabaseConfiguration_, __args), JniHandleOwnership.TransferLocalRef);
		}

	}

	/// <summary>
	/// Concrete Java class derived from MetricsDatabase. Unlike the invoker, it registers handlers
	/// for every overridable method, so managed subclasses can override them and still reach the
	/// Java implementation.
	/// </summary>
	[global::Android.Runtime.Register ("com/selrania/metrics/persistence/MetricsDatabase_Impl", DoNotGenerateAcw=true)]
	public class MetricsDatabase_Impl : MetricsDatabase {
		/// <summary>
		/// Needs its own cache because FindClass returns whatever handle is already stored. If this
		/// were MetricsDatabase's field, class_ref here would return the abstract class instead of
		/// MetricsDatabase_Impl.
		/// </summary>
		internal new static IntPtr java_class_handle;
		/// <summary>
		/// Follows the same two-path construction as MetricsDatabase: a managed subclass is created
		/// by its own Java type, and an exact instance is created through the cached constructor
		/// ID.
		/// </summary>
		[Register (".ctor", "()V", "")]
		public unsafe MetricsDatabase_Impl ()
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Returns early when a peer is already attached, so only one Java object is created
			// per managed instance.
			if (Handle != IntPtr.Zero)
				return;

			try {
				if (GetType () != typeof (MetricsDatabase_Impl)) {
					SetHandle (
							global::Android.Runtime.JNIEnv.StartCreateInstance (GetType (), "()V"),
							JniHandleOwnership.TransferLocalRef);
					global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, "()V");
					return;
				}

				if (id_ctor == IntPtr.Zero)
					id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
				SetHandle (
						global::Android.Runtime.JNIEnv.StartCreateInstance (class_ref, id_ctor),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor);
			} finally {
			}
		}

		/// <summary>
		/// Caches the clearAllTables callback delegate, creating it only on the first request.
		/// </summary>
		static Delegate cb_clearAllTables;
#pragma warning disable 0169
		/// <summary>
		/// Supplies the callback bound to the Java method clearAllTables, as named in the Register
		/// attribute on ClearAllTables.
		/// </summary>
		static Delegate GetClearAllTablesHandler ()
		{
			if (cb_clearAllTables == null)
				cb_clearAllTables = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_ClearAllTables);
			return cb_clearAllTables;
		}

		/// <summary>
		/// Recovers the managed peer and runs its ClearAllTables. A managed subclass override runs
		/// here in place of the Java body.
		/// </summary>
		static void n_ClearAllTables (IntPtr jnienv, IntPtr native__this)
		{
			global::Java.Lang.Object.GetObject<global::Com.Selrania.Metrics.Persistence.MetricsDatabase_Impl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).ClearAllTables ();
		}
#pragma warning restore 0169

		static IntPtr id_clearAllTables;
		[Register ("clearAllTables", "()V", "GetClearAllTablesHandler")]
		public override unsafe void ClearAllTables ()
		{
			if (id_clearAllTables == IntPtr.Zero)
				id_clearAllTables = JNIEnv.GetMethodID (class_ref, "clearAllTables", "()V");
			// An exact MetricsDatabase_Impl uses a normal virtual call. For a managed subclass, a
			// virtual call would be routed back into that subclass's managed override, so a call
			// like base.ClearAllTables() would recurse. The nonvirtual call pins the
			// MetricsDatabase_Impl implementation instead, and that branch looks up its method ID
			// on every call.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_clearAllTables);
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "clearAllTables", "()V"));
		}

		/// <summary>
		/// Caches the delegate for the createInvalidationTracker callback.
		/// </summary>
		static Delegate cb_createInvalidationTracker;
#pragma warning disable 0169
		/// <summary>
		/// Supplies the callback bound to the Java method createInvalidationTracker, as named in
		/// the Register attribute on CreateInvalidationTracker.
		/// </summary>
		static Delegate GetCreateInvalidationTrackerHandler ()
		{
			if (cb_createInvalidationTracker == null)
				cb_createInvalidationTracker = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_CreateInvalidationTracker);
			return cb_createInvalidationTracker;
		}

		/// <summary>
		/// Calls the managed CreateInvalidationTracker on the peer and returns the tracker to Java
		/// as a local reference.
		/// </summary>
		static IntPtr n_CreateInvalidationTracker (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Selrania.Metrics.Persistence.MetricsDatabase_Impl __this = global::Java.Lang.Object.GetObject<global::Com.Selrania.Metrics.Persistence.MetricsDatabase_Impl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.CreateInvalidationTracker ());
		}
#pragma warning restore 0169

		static IntPtr id_createInvalidationTracker;
		[Register ("createInvalidationTracker", "()Landroid/arch/persistence/room/InvalidationTracker;", "GetCreateInvalidationTrackerHandler")]
		protected override unsafe global::Android.Arch.Persistence.Room.InvalidationTracker CreateInvalidationTracker ()
		{
			if (id_createInvalidationTracker == IntPtr.Zero)
				id_createInvalidationTracker = JNIEnv.GetMethodID (class_ref, "createInvalidationTracker", "()Landroid/arch/persistence/room/InvalidationTracker;");
			// Same virtual-or-nonvirtual choice as ClearAllTables, so a subclass that calls
			// base.CreateInvalidationTracker() reaches the Java implementation in
			// MetricsDatabase_Impl.
			if (GetType () == ThresholdType)
				return global::Java.Lang.Object.GetObject<global::Android.Arch.Persistence.Room.InvalidationTracker> (JNIEnv.CallObjectMethod  (Handle, id_createInvalidationTracker), JniHandleOwnership.TransferLocalRef);
			else
				return global::Java.Lang.Object.GetObject<global::Android.Arch.Persistence.Room.InvalidationTracker> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "createInvalidationTracker", "()Landroid/arch/persistence/room/InvalidationTracker;")), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Caches the delegate for the createOpenHelper callback, which takes one extra IntPtr for
		/// the configuration argument.
		/// </summary>
		static Delegate cb_createOpenHelper_Landroid_arch_persistence_room_DatabaseConfiguration_;
#pragma warning disable 0169
		/// <summary>
		/// Supplies the callback bound to the Java method createOpenHelper, as named in the
		/// Register attribute on CreateOpenHelper.
		/// </summary>
		static Delegate GetCreateOpenHelper_Landroid_arch_persistence_room_DatabaseConfiguration_Handler ()
		{
			if (cb_createOpenHelper_Landroid_arch_persistence_room_DatabaseConfiguration_ == null)
				cb_createOpenHelper_Landroid_arch_persistence_room_DatabaseConfiguration_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_CreateOpenHelper_Landroid_arch_persistence_room_DatabaseConfiguration_);
			return cb_createOpenHelper_Landroid_arch_persistence_room_DatabaseConfiguration_;
		}

		/// <summary>
		/// Both the receiver and the configuration argument are wrapped with DoNotTransfer, because
		/// these references belong to the Java caller and must stay valid after this method
		/// returns.
		/// </summary>
		static IntPtr n_CreateOpenHelper_Landroid_arch_persistence_room_DatabaseConfiguration_ (IntPtr jnienv, IntPtr native__this, IntPtr native_configuration)
		{
			global::Com.Selrania.Metrics.Persistence.MetricsDatabase_Impl __this = global::Java.Lang.Object.GetObject<global::Com.Selrania.Metrics.Persistence.MetricsDatabase_Impl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Arch.Persistence.Room.DatabaseConfiguration configuration = global::Java.Lang.Object.GetObject<global::Android.Arch.Persistence.Room.DatabaseConfiguration> (native_configuration, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.CreateOpenHelper (configuration));
		}
#pragma warning restore 0169

		static IntPtr id_createOpenHelper_Landroid_arch_persistence_room_DatabaseConfiguration_;
		[Register ("createOpenHelper", "(Landroid/arch/persistence/room/DatabaseConfiguration;)Landroid/arch/persistence/db/SupportSQLiteOpenHelper;", "GetCreateOpenHelper_Landroid_arch_persistence_room_DatabaseConfiguration_Handler")]
		protected override unsafe global::Android.Arch.Persistence.Db.ISupportSQLiteOpenHelper CreateOpenHelper (global::Android.Arch.Persistence.Room.DatabaseConfiguration configuration)
		{
			if (id_createOpenHelper_Landroid_arch_persistence_room_DatabaseConfiguration_ == IntPtr.Zero)
				id_createOpenHelper_Landroid_arch_persistence_room_DatabaseConfiguration_ = JNIEnv.GetMethodID (class_ref, "createOpenHelper", "(Landroid/arch/persistence/room/DatabaseConfiguration;)Landroid/arch/persistence/db/SupportSQLiteOpenHelper;");
			// The configuration is packed once and used by whichever branch below makes the call.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (configuration);
			global::Android.Arch.Persistence.Db.ISupportSQLiteOpenHelper __ret;
			// Chooses the dispatch as in the other overrides: a virtual call for an exact
			// MetricsDatabase_Impl, and a nonvirtual call on ThresholdClass for a managed
			// subclass.
			if (GetType () == ThresholdType)
				__ret = global::Java.Lang.Object.GetObject<global::Android.Arch.Persistence.Db.ISupportSQLiteOpenHelper> (JNIEnv.CallObjectMethod (Handle, id_createOpenHelper_Landroid_arch_persistence_room_DatabaseConfiguration_, __args), JniHandleOwnership.TransferLocalRef);
			else
				__ret = global::Java.Lang.Object.GetObject<global::Android.Arch.Persistence.Db.ISupportSQLiteOpenHelper> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "createOpenHelper", "(Landroid/arch/persistence/room/DatabaseConfiguration;)Landroid/arch/persistence/db/SupportSQLiteOpenHelper;"), __args), JniHandleOwnership.TransferLocalRef);
			return __ret;
		}

		/// <summary>
		/// Caches the delegate for the eventDao callback on MetricsDatabase_Impl.
		/// </summary>
		static Delegate cb_eventDao;
#pragma warning disable 0169
		/// <summary>
		/// This class's own copy of the handler, so Java calls on MetricsDatabase_Impl reach its
		/// n_EventDao.
		/// </summary>
		static Delegate GetEventDaoHandler ()
		{
			if (cb_eventDao == null)
				cb_eventDao = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_EventDao);
			return cb_eventDao;
		}

		/// <summary>
		/// Wraps the receiver as a MetricsDatabase_Impl and returns the result of its EventDao
		/// override as a local reference.
		/// </summary>
		static IntPtr n_EventDao (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Selrania.Metrics.Persistence.MetricsDatabase_Impl __this = global::Java.Lang.Object.GetObject<global::Com.Selrania.Metrics.Persistence.MetricsDatabase_Impl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.EventDao ());
		}
#pragma warning restore 0169

		static IntPtr id_eventDao;
		[Register ("eventDao", "()Lcom/selrania/metrics/persistence/Event$EventDao;", "GetEventDaoHandler")]
		public override unsafe global::Com.Selrania.Metrics.Persistence.Event.IEventDao EventDao ()
		{
			// The ID comes from this class's class_ref, not from the abstract class.
			if (id_eventDao == IntPtr.Zero)
				id_eventDao = JNIEnv.GetMethodID (class_ref, "eventDao", "()Lcom/selrania/metrics/persistence/Event$EventDao;");
			// A managed subclass goes through the nonvirtual branch, so a base.EventDao() call
			// reaches the Java implementation rather than looping back into the subclass override.
			if (GetType () == ThresholdType)
				return global::Java.Lang.Object.GetObject<global::Com.Selrania.Metrics.Persistence.Event.IEventDao> (JNIEnv.CallObjectMethod  (Handle, id_eventDao), JniHandleOwnership.TransferLocalRef);
			else
				return global::Java.Lang.Object.GetObject<global::Com.Selrania.Metrics.Persistence.Event.IEventDao> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "eventDao", "()Lcom/selrania/metrics/persistence/Event$EventDao;")), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Caches the delegate for the metaDao callback on MetricsDatabase_Impl.
		/// </summary>
		static Delegate cb_metaDao;
#pragma warning disable 0169
		/// <summary>
		/// This class's own copy of the handler, so Java calls on MetricsDatabase_Impl reach its
		/// n_MetaDao.
		/// </summary>
		static Delegate GetMetaDaoHandler ()
		{
			if (cb_metaDao == null)
				cb_metaDao = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_MetaDao);
			return cb_metaDao;
		}

		/// <summary>
		/// Wraps the receiver as a MetricsDatabase_Impl and returns the result of its MetaDao
		/// override as a local reference.
		/// </summary>
		static IntPtr n_MetaDao (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Selrania.Metrics.Persistence.MetricsDatabase_Impl __this = global::Java.Lang.Object.GetObject<global::Com.Selrania.Metrics.Persistence.MetricsDatabase_Impl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.MetaDao ());
		}
#pragma warning restore 0169

		static IntPtr id_metaDao;
		[Register ("metaDao", "()Lcom/selrania/metrics/persistence/Meta$MetaDao;", "GetMetaDaoHandler")]
		public override unsafe global::Com.Selrania.Metrics.Persistence.Meta.IMetaDao MetaDao ()
		{
			if (id_metaDao == IntPtr.Zero)
				id_metaDao = JNIEnv.GetMethodID (class_ref, "metaDao", "()Lcom/selrania/metrics/persistence/Meta$MetaDao;");
			// Uses the same dispatch rule as EventDao: the virtual call is made only when the
			// runtime type is exactly ThresholdType.
			if (GetType () == ThresholdType)
				return global::Java.Lang.Object.GetObject<global::Com.Selrania.Metrics.Persistence.Meta.IMetaDao> (JNIEnv.CallObjectMethod  (Handle, id_metaDao), JniHandleOwnership.TransferLocalRef);
			else
				return global::Java.Lang.Object.GetObject<global::Com.Selrania.Metrics.Persistence.Meta.IMetaDao> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "metaDao", "()Lcom/selrania/metrics/persistence/Meta$MetaDao;")), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Resolves MetricsDatabase_Impl, the Java class used for the cached method IDs and for the
		/// nonvirtual calls made through ThresholdClass.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/selrania/metrics/persistence/MetricsDatabase_Impl", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (MetricsDatabase_Impl); }
		}

		/// <summary>
		/// Wraps an existing Java reference. Ownership of javaReference follows the transfer value.
		/// </summary>
		protected MetricsDatabase_Impl (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		static IntPtr id_ctor;
	}
}
namespace Com.Selrania.Metrics.Metric {
	/// <summary>
	/// The class is sealed, so its property getters carry empty connector strings, register no Java
	/// callbacks and always make plain virtual calls.
	/// </summary>
	[global::Android.Runtime.Register ("com/selrania/metrics/metric/Count", DoNotGenerateAcw=true)]
	public sealed class Count : global::Com.Selrania.Metrics.Metric.Metric {
		internal new static IntPtr java_class_handle;
		/// <summary>
		/// Cached ID for getValue, shared by every Count instance.
		/// </summary>
		static IntPtr id_getValue;
		public override unsafe float Value {
			[global::Android.Runtime.Register ("getValue", "()F", "")]
			get {
				if (id_getValue == IntPtr.Zero)
					id_getValue = JNIEnv.GetMethodID (class_ref, "getValue", "()F");
				// A float comes back as a primitive, so there is no reference to wrap or release.
				return JNIEnv.CallFloatMethod  (Handle, id_getValue);
			}
		}

		static IntPtr id_getValueType;
		public override unsafe global::Com.Selrania.Metrics.MetricsManager.ValueType ValueType {
			[global::Android.Runtime.Register ("getValueType", "()Lcom/selrania/metrics/MetricsManager$ValueType;", "")]
			get {
				if (id_getValueType == IntPtr.Zero)
					id_getValueType = JNIEnv.GetMethodID (class_ref, "getValueType", "()Lcom/selrania/metrics/MetricsManager$ValueType;");
				// The returned enum object is wrapped with TransferLocalRef, so the wrapper owns
				// and later releases the local reference.
				return global::Java.Lang.Object.GetObject<global::Com.Selrania.Metrics.MetricsManager.ValueType> (JNIEnv.CallObjectMethod  (Handle, id_getValueType), JniHandleOwnership.TransferLocalRef);
			}
		}

		static IntPtr id_getValueUnit;
		public override unsafe global::Com.Selrania.Metrics.MetricsManager.ValueUnit ValueUnit {
			[global::Android.Runtime.Register ("getValueUnit", "()Lcom/selrania/metrics/MetricsManager$ValueUnit;", "")]
			get {
				if (id_getValueUnit == IntPtr.Zero)
					id_getValueUnit = JNIEnv.GetMethodID (class_ref, "getValueUnit", "()Lcom/selrania/metrics/MetricsManager$ValueUnit;");
				// The value unit is read the same way as ValueType: a cached method ID and a
				// wrapper that owns the returned reference.
				return global::Java.Lang.Object.GetObject<global::Com.Selrania.Metrics.MetricsManager.ValueUnit> (JNIEnv.CallObjectMethod  (Handle, id_getValueUnit), JniHandleOwnership.TransferLocalRef);
			}
		}

		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/selrania/metrics/metric/Count", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (Count); }
		}

		/// <summary>
		/// Wraps an existing Java reference. This constructor is internal, so outside code creates
		/// a Count only through the public constructor.
		/// </summary>
		internal Count (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Cached ID for the four-argument Java constructor: (String, String, Map, float).
		/// </summary>
		static IntPtr id_ctor_Ljava_lang_String_Ljava_lang_String_Ljava_util_Map_F;
		[global::Android.Runtime.Register (".ctor", "(Ljava/lang/String;Ljava/lang/String;Ljava/util/Map;F)V", "")]
		public unsafe Count (string name, string attributes, global::System.Collections.Generic.IDictionary<string, string> tags, float priority)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Returns early when a peer is already attached, so the Java constructor is not run a
			// second time.
			if (Handle != IntPtr.Zero)
				return;

			// The Java arguments are created before the try block, so the finally block can
			// release all of them however construction ends.
			IntPtr native_name = JNIEnv.NewString (name);
			IntPtr native_attributes = JNIEnv.NewString (attributes);
			// The dictionary is converted into a Java Map local reference, which is the form the
			// Java constructor's Map parameter expects.
			IntPtr native_tags = global::Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (tags);
			try {
				// Argument order must match the JNI signature exactly: name, attributes, tags and
				// then priority.
				JValue* __args = stackalloc JValue [4];
				__args [0] = new JValue (native_name);
				__args [1] = new JValue (native_attributes);
				__args [2] = new JValue (native_tags);
				__args [3] = new JValue (priority);
				if (GetType () != typeof (Count)) {
					SetHandle (
							global::Android.Runtime.JNIEnv.StartCreateInstance (GetType (), "(Ljava/lang/String;Ljava/lang/String;Ljava/util/Map;F)V", __args),
							JniHandleOwnership.TransferLocalRef);
					global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, "(Ljava/lang/String;Ljava/lang/String;Ljava/util/Map;F)V", __args);
					return;
				}

				// The constructor ID is looked up only once; later Count instances reuse it.
				if (id_ctor_Ljava_lang_String_Ljava_lang_String_Ljava_util_Map_F == IntPtr.Zero)
					id_ctor_Ljava_lang_String_Ljava_lang_String_Ljava_util_Map_F = JNIEnv.GetMethodID (class_ref, "<init>", "(Ljava/lang/String;Ljava/lang/String;Ljava/util/Map;F)V");
				SetHandle (
						global::Android.Runtime.JNIEnv.StartCreateInstance (class_ref, id_ctor_Ljava_lang_String_Ljava_lang_String_Ljava_util_Map_F, __args),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Ljava_lang_String_Ljava_lang_String_Ljava_util_Map_F, __args);
			} finally {
				// These three local references are released whether construction succeeded or
				// threw. The new object itself stays reachable through the handle stored by
				// SetHandle.
				JNIEnv.DeleteLocalRef (native_name);
				JNIEnv.DeleteLocalRef (native_attributes);
				JNIEnv.DeleteLocalRef (native_tags);
			}
		}

	}
}
