/*
 * Binds a Java compressor interface through JNI. C# can ask whether compression is allowed before
 * authentication, read the buffer size, and compress or uncompress byte arrays.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Trilead.Ssh2.Compression {
	[global::Android.Runtime.Register ("com/trilead/ssh2/compression/ICompressor", "", "Com.Trilead.Ssh2.Compression.ICompressorInvoker")]
	public interface ICompressor : global::Android.Runtime.IJavaObject, global::System.IDisposable, IJavaPeerable {
		[global::Android.Runtime.Register ("canCompressPreauth", "()Z", "GetCanCompressPreauthHandler:Com.Trilead.Ssh2.Compression.ICompressorInvoker, SSH_Lib_Android")]
		bool CanCompressPreauth ();

		[global::Android.Runtime.Register ("compress", "([BII[B)I", "GetCompress_arrayBIIarrayBHandler:Com.Trilead.Ssh2.Compression.ICompressorInvoker, SSH_Lib_Android")]
		int Compress (byte[] p0, int p1, int p2, byte[] p3);

		int BufferSize {
			[global::Android.Runtime.Register ("getBufferSize", "()I", "GetGetBufferSizeHandler:Com.Trilead.Ssh2.Compression.ICompressorInvoker, SSH_Lib_Android")]
			get;
		}

		/// <summary>
		/// The ([BI[I)[B signature means a byte array, an int and an int array, with a new byte
		/// array returned.
		/// </summary>
		[global::Android.Runtime.Register ("uncompress", "([BI[I)[B", "GetUncompress_arrayBIarrayIHandler:Com.Trilead.Ssh2.Compression.ICompressorInvoker, SSH_Lib_Android")]
		byte[] Uncompress (byte[] p0, int p1, int[] p2);
	}
}
