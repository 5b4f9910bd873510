// Stands in for Mono.Android's Java interop: a loaded Java class. No Java VM is hosted, so none is ever made.
namespace Java.Interop {

	public class JniType {

		JniType ()
		{
		}

		public JniObjectReference PeerReference {
			get { throw new System.NotSupportedException ("No Java VM is hosted: a Java class needs Java."); }
		}
	}
}
