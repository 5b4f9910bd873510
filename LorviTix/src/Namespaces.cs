// Namespaces that the app's files import and that hold nothing the app uses.
namespace Android.BLE.Commands { }
namespace Android.BLE.Extensions { }
namespace Android.Icu.Util { }
namespace Android.Support.V4.View { }
namespace Android.Webkit { }
namespace CoreServices.Device { }
namespace LorviTix.Tutorials { }
namespace MobileCoreServices.App.Framework.Platforms { }
namespace ObviVex.App.Commons { }
namespace ObviVex.App.Config { }
namespace ObviVex.App.Network { }
namespace ObviVex.App.Platform { }
namespace ObviVex.Lib.Network { }
namespace Quanotia_App { }
namespace SSH_Lib_Android.REDSSH2_DotNet_iOS { }
namespace SeldeNex.App.Framework.BluetoothLE { }
namespace SeldeNex.App.Framework.Constant { }
namespace SeldeNex.App.Framework.DataTransmission.SystemCommand { }
namespace SeldeNex.App.Framework.OS { }
namespace SeldeNex.App.Framework.StateMachine { }
namespace SeldeNex.App.Framework.Status { }
namespace SeldeNex.App.Framework.SystemMessage { }
namespace SeldeNex.App.Lib.Network { }
namespace SeldeNex.App.Resources.Lang { }
namespace SeldeNex.Presentation { }

namespace SeldeNex.App.Framework.Network.SSH
{
    /// <summary>
    /// Two screens alias this name; nothing uses it.
    /// </summary>
    internal class Object { }
}
