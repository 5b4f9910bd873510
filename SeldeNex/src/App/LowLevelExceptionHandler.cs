/*
 * Routes each reported exception, with its function, class and namespace names, to the one
 * callback stored by SetupAction. A later SetupAction call replaces that callback, so SetupAction
 * must run before HandleException.
 */
using System;

namespace SeldeNex.App
{
    public static class LowLevelExceptionHandler
    {
        private static Action<Exception, string, string, string> s_action_to_handle_internal_exception;

        public static void SetupAction(Action<Exception, string, string, string> action)
        {
            s_action_to_handle_internal_exception = action;
        }

        public static void HandleException(Exception e, string function_name, string class_name, string namespace_name)
        {
            s_action_to_handle_internal_exception(e, function_name, class_name, namespace_name);
        }
    }
}
