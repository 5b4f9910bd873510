/*
 * Wires the Wi-Fi list screen with two Rx streams, one filling the list from the inverter's scan
 * and one turning taps into onboarding requests; both stop at the page's end-of-life event.
 */
using System;
using System.Reactive.Linq;
using System.Threading;
using Android.Widget;
using LorviTix.Utilities;
using Mobile.Services.BleOnboarding;
using ObviVex.App.Extensions;
using Observable = System.Reactive.Linq.Observable;

namespace LorviTix
{
    public partial class WifiListActivity
    {
        /// <summary>
        /// Lists the networks the inverter sees. A tap asks for the network's password, sends it
        /// to the inverter and, once the inverter is connecting, goes on to the next step.
        /// </summary>
        private void BindEvents()
        {
            // The dialog is created up front but shown only after a password is confirmed, by
            // ToggleDialog(true) in the tap stream.
            dialog = CreateSpinnerDialog(Resource.String.BleWifiList_SendingModemCredentials);

            var adapter = new GenericListAdapter<InverterWifiAdapterDto>(this, RenderWifiRow);
            var network_list = FindViewById<ListView>(Resource.Id.wifi_network_list);
            network_list.Adapter = adapter;

            // Results are moved to the UI context before they replace the rows; a failure is
            // logged with a correlation tag and shown as a toast.
            onboardingService.GetAvailableWifiNetworksAsync(model.ConnectedDevice, model.Metadata.BleProtocolVersion)
                .ObserveOn(SynchronizationContext.Current)
                .Subscribe(networks => adapter.SetItems(networks), e =>
                {
                    logger.TrackException(e, ("Correlation", "GetAvailableWifiNetworks"));
                    DisplayToast(Resource.String.BleWifiList_FailedToSendModemCredentials);
                })
                .DisposeWith(PageEndLifeCycleEvent);

            // The SelectMany index numbers each send from 0, so the second confirmed network goes
            // out as attempt 1; replies are handled on the UI context.
            Observable.FromEventPattern<AdapterView.ItemClickEventArgs>(ev => network_list.ItemClick += ev, ev => network_list.ItemClick -= ev)
                .Select(e => adapter[e.EventArgs.Position].Ssid)
                .SelectMany(ssid => ConfirmPasswordWithDialog(ssid))
                .Do(_ => ToggleDialog(true))
                .SelectMany((request, attempt) => SendOnboardingRequestAsync(request, attempt))
                .ObserveOn(SynchronizationContext.Current)
                .Subscribe(NavigateToNextActivity)
                .DisposeWith(PageEndLifeCycleEvent);
        }
    }
}
