/*
 * Binds a Java agent callback interface so a C# implementation can answer key-agent requests.
 * These cover listing, adding and removing identities, fetching a key pair by byte-array key, and
 * locking or unlocking the agent with a string. Each member carries the Java method name, its JNI
 * signature and the invoker handler that routes calls between Java and managed code.
 */
using System;
using Android.Runtime;
using Java.Interop;
using Java.Lang;
using Java.Security;

namespace Com.Trilead.Ssh2 {
    [global::Android.Runtime.Register("com/trilead/ssh2/AuthAgentCallback", "", "Com.Trilead.Ssh2.IAuthAgentCallbackInvoker")]
	public interface IAuthAgentCallback : global::Android.Runtime.IJavaObject, global::System.IDisposable, IJavaPeerable {
		bool IsAgentLocked {
			[global::Android.Runtime.Register("isAgentLocked", "()Z", "GetIsAgentLockedHandler:Com.Trilead.Ssh2.IAuthAgentCallbackInvoker, SSH_Lib_Android")]
			get;
		}

		/// <summary>
		/// The (Ljava/security/KeyPair;Ljava/lang/String;ZI)Z signature means a key pair, a string,
		/// a boolean and an int, with a boolean result.
		/// </summary>
		[global::Android.Runtime.Register("addIdentity", "(Ljava/security/KeyPair;Ljava/lang/String;ZI)Z", "GetAddIdentity_Ljava_security_KeyPair_Ljava_lang_String_ZIHandler:Com.Trilead.Ssh2.IAuthAgentCallbackInvoker, SSH_Lib_Android")]
		bool AddIdentity(global::Java.Security.KeyPair p0, string p1, bool p2, int p3);

		/// <summary>
		/// The ([B)Ljava/security/KeyPair; signature means a Java byte array in and a KeyPair
		/// wrapper out.
		/// </summary>
		[global::Android.Runtime.Register("getKeyPair", "([B)Ljava/security/KeyPair;", "GetGetKeyPair_arrayBHandler:Com.Trilead.Ssh2.IAuthAgentCallbackInvoker, SSH_Lib_Android")]
		global::Java.Security.KeyPair GetKeyPair(byte[] p0);

		[global::Android.Runtime.Register("removeAllIdentities", "()Z", "GetRemoveAllIdentitiesHandler:Com.Trilead.Ssh2.IAuthAgentCallbackInvoker, SSH_Lib_Android")]
		bool RemoveAllIdentities();

		[global::Android.Runtime.Register("removeIdentity", "([B)Z", "GetRemoveIdentity_arrayBHandler:Com.Trilead.Ssh2.IAuthAgentCallbackInvoker, SSH_Lib_Android")]
		bool RemoveIdentity(byte[] p0);

		/// <summary>
		/// This method and SetAgentLock each take one Java string and report a boolean.
		/// </summary>
		[global::Android.Runtime.Register("requestAgentUnlock", "(Ljava/lang/String;)Z", "GetRequestAgentUnlock_Ljava_lang_String_Handler:Com.Trilead.Ssh2.IAuthAgentCallbackInvoker, SSH_Lib_Android")]
		bool RequestAgentUnlock(string p0);

		/// <summary>
		/// The Java method returns a java.util.Map, which surfaces here as a dictionary from string
		/// to byte array.
		/// </summary>
		[global::Android.Runtime.Register("retrieveIdentities", "()Ljava/util/Map;", "GetRetrieveIdentitiesHandler:Com.Trilead.Ssh2.IAuthAgentCallbackInvoker, SSH_Lib_Android")]
		global::System.Collections.Generic.IDictionary<string, byte[]> RetrieveIdentities();

		[global::Android.Runtime.Register("setAgentLock", "(Ljava/lang/String;)Z", "GetSetAgentLock_Ljava_lang_String_Handler:Com.Trilead.Ssh2.IAuthAgentCallbackInvoker, SSH_Lib_Android")]
		bool SetAgentLock(string p0);
	}
}
