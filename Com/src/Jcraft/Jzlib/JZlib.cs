using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Jcraft.Jzlib {
	/// <summary>
	/// Mirrors the Java class com/jcraft/jzlib/JZlib. The binding only names its nested
	/// WrapperType, as a type, so none of its members are bound.
	/// </summary>
	[global::Android.Runtime.Register ("com/jcraft/jzlib/JZlib", DoNotGenerateAcw=true)]
	public class JZlib : global::Java.Lang.Object {
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/jcraft/jzlib/JZlib", typeof (JZlib));

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected JZlib (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Mirrors the Java enum com/jcraft/jzlib/JZlib$WrapperType (the stream header kind). The
		/// binding only names it as a type, so none of its constants are bound.
		/// </summary>
		[global::Android.Runtime.Register ("com/jcraft/jzlib/JZlib$WrapperType", DoNotGenerateAcw=true)]
		public sealed class WrapperType : global::Java.Lang.Object {
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/jcraft/jzlib/JZlib$WrapperType", typeof (WrapperType));

			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			internal static IntPtr class_ref {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			internal WrapperType (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		}
	}
}
