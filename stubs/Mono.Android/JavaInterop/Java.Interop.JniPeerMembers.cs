// Stands in for Mono.Android's Java interop: the member lookups and calls of one bound Java type.
// No Java VM is hosted, so every call into Java throws NotSupportedException.
using System;

namespace Java.Interop {

	public class JniPeerMembers {

		public JniPeerMembers (string jniPeerTypeName, Type managedPeerType)
		{
			JniPeerTypeName = jniPeerTypeName;
			ManagedPeerType = managedPeerType;
			InstanceMethods = new JniInstanceMethods (this);
			StaticMethods = new JniStaticMethods (this);
			InstanceFields = new JniInstanceFields (this);
		}

		public string JniPeerTypeName { get; }

		public Type ManagedPeerType { get; }

		/// <summary>
		/// Never loads the class. The real property looks it up by JniPeerTypeName through the Java
		/// VM, but here every read throws, so Java.Lang.Object.ThresholdClass throws as well.
		/// </summary>
		public JniType JniPeerType {
			get { throw NoJava ("loading " + JniPeerTypeName); }
		}

		public JniInstanceMethods InstanceMethods { get; }

		public JniStaticMethods StaticMethods { get; }

		public JniInstanceFields InstanceFields { get; }

		static NotSupportedException NoJava (string what)
		{
			return new NotSupportedException ("No Java VM is hosted: " + what + " needs Java.");
		}

		public sealed class JniInstanceMethods {

			readonly JniPeerMembers members;

			internal JniInstanceMethods (JniPeerMembers members)
			{
				this.members = members;
			}

			public unsafe JniObjectReference StartCreateInstance (string constructorSignature, Type declaringType, JniArgumentValue* parameters)
			{
				throw NoJava ("creating " + members.JniPeerTypeName + constructorSignature);
			}

			public unsafe void FinishCreateInstance (string constructorSignature, IJavaPeerable self, JniArgumentValue* parameters)
			{
				throw NoJava ("creating " + members.JniPeerTypeName + constructorSignature);
			}

			public unsafe void InvokeVirtualVoidMethod (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
			{
				throw NoJava (members.JniPeerTypeName + "." + encodedMember);
			}

			public unsafe bool InvokeVirtualBooleanMethod (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
			{
				throw NoJava (members.JniPeerTypeName + "." + encodedMember);
			}

			public unsafe int InvokeVirtualInt32Method (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
			{
				throw NoJava (members.JniPeerTypeName + "." + encodedMember);
			}

			public unsafe long InvokeVirtualInt64Method (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
			{
				throw NoJava (members.JniPeerTypeName + "." + encodedMember);
			}

			public unsafe JniObjectReference InvokeVirtualObjectMethod (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
			{
				throw NoJava (members.JniPeerTypeName + "." + encodedMember);
			}
		}

		public sealed class JniStaticMethods {

			readonly JniPeerMembers members;

			internal JniStaticMethods (JniPeerMembers members)
			{
				this.members = members;
			}

			public unsafe JniObjectReference InvokeObjectMethod (string encodedMember, JniArgumentValue* parameters)
			{
				throw NoJava (members.JniPeerTypeName + "." + encodedMember);
			}

			public unsafe bool InvokeBooleanMethod (string encodedMember, JniArgumentValue* parameters)
			{
				throw NoJava (members.JniPeerTypeName + "." + encodedMember);
			}
		}

		public sealed class JniInstanceFields {

			readonly JniPeerMembers members;

			internal JniInstanceFields (JniPeerMembers members)
			{
				this.members = members;
			}

			public JniObjectReference GetObjectValue (string encodedMember, IJavaPeerable self)
			{
				throw NoJava (members.JniPeerTypeName + "." + encodedMember);
			}

			public bool GetBooleanValue (string encodedMember, IJavaPeerable self)
			{
				throw NoJava (members.JniPeerTypeName + "." + encodedMember);
			}

			public int GetInt32Value (string encodedMember, IJavaPeerable self)
			{
				throw NoJava (members.JniPeerTypeName + "." + encodedMember);
			}

			public void SetValue (string encodedMember, IJavaPeerable self, JniObjectReference value)
			{
				throw NoJava (members.JniPeerTypeName + "." + encodedMember);
			}

			public void SetValue (string encodedMember, IJavaPeerable self, bool value)
			{
				throw NoJava (members.JniPeerTypeName + "." + encodedMember);
			}

			public void SetValue (string encodedMember, IJavaPeerable self, int value)
			{
				throw NoJava (members.JniPeerTypeName + "." + encodedMember);
			}
		}
	}
}
