using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Trilead.Ssh2.Channel {
	/// <summary>
	/// Mirrors the Java class com/trilead/ssh2/channel/X11ServerData. The binding only names it as a
	/// type, so none of its members are bound.
	/// </summary>
	[global::Android.Runtime.Register ("com/trilead/ssh2/channel/X11ServerData", DoNotGenerateAcw=true)]
	public class X11ServerData : global::Java.Lang.Object {
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/trilead/ssh2/channel/X11ServerData", typeof (global::Com.Trilead.Ssh2.Channel.X11ServerData));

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

		protected X11ServerData (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}
