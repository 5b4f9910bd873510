/*
 * Declares two IoTDevice subclasses that add no members of their own.
 */
using Newtonsoft.Json;
using SeldeNex.CustomAttributes;
using SeldeNex.Enums;

namespace SeldeNex
{
    public class Plug : IoTDevice
    {
    }

    public class AirCondition : IoTDevice
    {
    }
}
