// Stands in for Mono.Android's Java interop: Java.Lang.String, a string seen as a Java object.
using System;
using Android.Runtime;

namespace Java.Lang {

	[Register ("java/lang/String", DoNotGenerateAcw=true)]
	public sealed class String : Object {

		readonly string value;

		public String (string s)
		{
			value = s;
		}

		public override string ToString ()
		{
			return value;
		}
	}
}
