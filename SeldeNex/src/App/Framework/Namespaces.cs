// Namespaces that the code imports and that hold nothing yet.
namespace SeldeNex.Utils { }
namespace SeldeNex.App.Framework.Service { }
