/*
 * Plain data holder with an operation id, a BLE device, inverter metadata and a start time.
 */
using System;

namespace Mobile.Services.BleOnboarding
{
    public class WifiListDto
	{
        public Guid OperationId { get; set; }
        public BleAdvertisementDto ConnectedDevice { get; set; }
        public InverterMetadata Metadata { get; set; }
        public DateTime StartTime { get; set; }
    }
}
