// ChannelManager imports com.trilead.ssh2.log; none of its classes is bound, so the namespace is
// declared empty here for that import.
namespace Com.Trilead.Ssh2.Log {
}
