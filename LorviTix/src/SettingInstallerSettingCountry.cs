/*
 * Installer setup screen where the user picks the safety country from a spinner. On creation it
 * either pulls fresh installer settings once, over a direct socket or the Web API on a background
 * thread behind a buttonless progress dialog, or reuses the values already held in
 * HardwareSettings. Both paths then select the stored country and attach a selection handler that
 * checks each pick against the countries supported by the inverter firmware and ROSS version,
 * warning on changes and falling back to Australia where needed. Next writes the choice to
 * HardwareSettings.SafetyCountry and opens the battery screen; previous and back return to
 * MainActivity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Widget;
using Android.OS;
using Newtonsoft.Json;
using SeldeNex;
using SeldeNex.App.AppData;
using SeldeNex.App.Framework.Commons;
using SeldeNex.App.Framework.Network;
using SeldeNex.App.Framework.OS;
using SeldeNex.App.Setting;
using SeldeNex.App.Status;
using System.Threading.Tasks;
using SeldeNex.App.Exceptions;
using SeldeNex.Enums;
using SeldeNex.SocketConnections;
using ObviVex.App.Framework.Commons;
using Country = SeldeNex.Enums.SystemStatusEnums.Country;

namespace LorviTix
{
  [Activity(Label = "@string/setting_system_setup_2", ScreenOrientation = ScreenOrientation.Portrait)]
  public class SettingInstallerSettingCountry : ActivityWithTwoButtons
  {
    #region private
    /// <summary>
    /// False until the first selection event after a handler is attached; that first event, such as
    /// the one the spinner raises for its initial selection, only sets it, so warnings appear from
    /// the next change on. It is reset to false whenever the spinner is put back on the stored
    /// country.
    /// </summary>
    private bool m_bShowAssignCountryHint;
    #endregion

    #region Protected/Private methods

    protected override void OnCreate(Bundle savedInstanceState)
    {
      base.OnCreate(savedInstanceState);
      SetContentView(Resource.Layout.installersetting_country);
      var spinner = FindViewById<Spinner>(Resource.Id.spinner_installer_country);

      // This same list backs the adapter and every position-to-name and name-to-position lookup
      // below, so spinner positions and list indexes line up.
      List<String> countries = ListDataGenerator.Instance.GetCountryList();

      var adapter = new ArrayAdapter(this, Resource.Layout.settingPackOnlyItem, countries);

      adapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
      spinner.Adapter = adapter;
      m_bShowAssignCountryHint = false;
      if (ConfigData.Instance.NeedToSyncDeviceSetting)
      {
        // Start is async void and returns at its first await, so the flag below is cleared before
        // the sync finishes; later creations of this screen take the local path.
        Start();
        ConfigData.Instance.NeedToSyncDeviceSetting = false;
      }
      else
      {
        ProcessUIWithModifiedInstallerSetting();
      }
    }

    private async void Start()
    {
      // The battery lists are rebuilt from scratch, with Unknown added as a manufacturer choice,
      // and background status updates are paused before the new settings are fetched.
      ListDataGenerator.Instance.ResetBatteryTypeList();
      ListDataGenerator.Instance.ResetBatteryManufacturerList();
      ListDataGenerator.Instance.GetBatteryManufacturerList().Add(BatteryManufacturer.Unknown.ToString());
      HardwareStatusHandler.Instance.PauseBackgroundUpdate();

      var dialog = MessageDialogHandler.ShowMessageWithoutButton(GetString(Resource.String.setting_install_setting_title_sync), GetString(Resource.String.setting_install_setting_message_sync));
      // Do reconnect or Web API call
      await Task.Run(() => 
        {
        // Runs on a thread-pool thread, so each sync path posts its dialog and view work to the
        // main looper.
        if (!ConfigData.Instance.ShouldUseDirectConnect)
        {
          SyncInstallerSettingFromWebAPI(dialog);
        }
        else
        {
          SyncInstallerSettingFromDirectConnect(dialog);
        }
      });
    }

    private void SyncInstallerSettingFromDirectConnect(AlertDialog dialog)
    {
      // Sends one REQUEST_INSTALLER_SETTING message; the first callback handles the reply and the
      // second handles a connection error.
      SocketConnectionHandler.ConnectToSocket(ConfigData.Instance.ServerIP, ConfigData.Instance.ServerPort,
           new SocketConnectionMessage()
           {
             CMD = SocketConnectionCMD.REQUEST_INSTALLER_SETTING
           }, 
        setting_data => 
        {
            // A FAIL reply dismisses the dialog and shows a failure message whose OK returns to
            // MainActivity; any other reply is applied.
            if (setting_data.CMD != SocketConnectionCMD.FAIL)
            {
              SystemStatus sys_status = null;
              // The status is captured through a callback; if the callback has not run, sys_status
              // stays null and the firmware check later receives null versions through the ?.
              // chains.
              HardwareStatusHandler.Instance.WorkWithReadyStatus(status => {
                sys_status = status;
              });
              // Marks these settings as coming from the device; the Web API path sets it to true
              // instead.
              ConfigData.Instance.ApplyInstallerSettingToAPI = false;
              ProcessReceivedInstallerSetting(setting_data.InstallerSetting, sys_status, dialog);

            }
            else
            {
              new Handler(Looper.MainLooper).Post(() => { 
                dialog.Dismiss();
                MessageDialogHandler.ShowMessageWithOneButton(GetString(Resource.String.setting_install_setting_message_title_warning),
                      GetString(Resource.String.setting_install_setting_message_fail),
                      GetString(Resource.String.setting_common_ok), () =>
                        {
                          Intent intent = new Intent(this, typeof(MainActivity));
                          StartActivity(intent);
                        }, true);
              });
            }
        },
        e => ShowLoadingException(dialog));
    }

    /// <summary>
    /// Dismisses the progress dialog and reports that loading the installer settings failed; OK
    /// returns to MainActivity.
    /// </summary>
    private void ShowLoadingException(AlertDialog dialog)
    {
      new Handler(Looper.MainLooper).Post(() =>
      {
        dialog.Dismiss();
        MessageDialogHandler.ShowMessageWithOneButton(GetString(Resource.String.setting_install_setting_message_title_warning),
                      GetString(Resource.String.setting_install_setting_message_title_exception),
                      GetString(Resource.String.setting_common_ok), () =>
                          {
                            Intent intent = new Intent(this, typeof(MainActivity));
                            StartActivity(intent);
                          }, true);
      });
    }

    private async void SyncInstallerSettingFromWebAPI(AlertDialog dialog)
    {
      // With no login or an empty sync serial number there is nothing to query, so the user is
      // told to log in and sent back to MainActivity.
      if (ConfigData.Instance.HasLoggedIn == false || ConfigData.Instance.WebAPISyncSN.Equals(string.Empty))
      { 
        new Handler(Looper.MainLooper).Post(() =>
        {
          dialog.Dismiss();
          MessageDialogHandler.ShowMessageWithOneButton(GetString(Resource.String.setting_install_setting_message_title_warning),
                                  GetString(Resource.String.setting_install_setting_message_not_login),
                                  GetString(Resource.String.setting_common_ok), () =>
          {
            Intent intent = new Intent(this, typeof(MainActivity));
            StartActivity(intent);
          }, true);
        });
        return;
      }
      try
      {
        var setting = await NetworkConnect.ContactWebAPI(NetworkConnect.APIType.GET_DEVICE_ELECTRICAL_CONFIG, new NetworkConnect.WebAPIRequest() 
          { SerialNumber = ConfigData.Instance.WebAPISyncSN });
        // A null response returns to MainActivity without any message.
        if (setting != null)
        {
          ConfigData.Instance.ApplyInstallerSettingToAPI = true;
          SystemStatus sys_status = null;
          HardwareStatusHandler.Instance.WorkWithReadyStatus(status =>
          {
            sys_status = status;
          });
          
          // Throws if the response lacks configuration info. The catch below dismisses the dialog
          // and returns to MainActivity.
          ProcessReceivedInstallerSetting(setting.ElectricalConfigurationInfo.ElectricalConfiguration, sys_status, dialog);
        }
        else
        {
          new Handler(Looper.MainLooper).Post(() =>
          {
            dialog.Dismiss();
            Intent intent = new Intent(this, typeof(MainActivity));
            StartActivity(intent);
          });
        }
      }
      catch (Exception)
      {
        // Any exception from the call or from applying the result ends in the generic
        // loading-error dialog.
        ShowLoadingException(dialog);
      }

    }

    protected override void OnNextButtonPressed()
    {
      base.OnNextButtonPressed();
      // Only a successful save advances; a failure keeps the user on this screen with a warning.
      if (SaveSetting())
      {
        Intent intent = new Intent(this, typeof(SettingInstallerSettingBattery));
        StartActivity(intent);
      }
      else
      {
        MessageDialogHandler.ShowMessageWithOneButton(GetString(Resource.String.setting_install_setting_message_title_warning),
                GetString(Resource.String.setting_msg_save_setting_fail), GetString(Resource.String.setting_common_ok), null, true);
      }
    }

    protected override void OnPreButtonPressed()
    {
      base.OnPreButtonPressed();
      Intent intent = new Intent(this, typeof(MainActivity));
      StartActivity(intent);
    }

    private void ProcessReceivedInstallerSetting(InstallerSettings setting, SystemStatus status, AlertDialog dialog)
    {
      
      // The settings singleton and compatibility data are updated on the calling background
      // thread, before any UI work is posted.
      HardwareSettings.SetSingletonInstance(setting, status);
      CompatibilityHandler.Instance.SyncSystemInformation(status);

      new Handler(Looper.MainLooper).Post(() =>
      {
        try
        {
          dialog.Dismiss();
          var spinner = FindViewById<Spinner>(Resource.Id.spinner_installer_country);
          // IndexOf gives -1 when the stored country name is not in the list.
          spinner.SetSelection(ListDataGenerator.Instance.GetCountryList().
              IndexOf(HardwareSettings.Instance.SafetyCountry.ToString()));

          spinner.ItemSelected += (s,e) =>
            {
              try
              {
                Country country = Country.Australia;
                // An entry that is not a Country name makes TryParse fail, and the selection is
                // ignored; an entry "Australia" would parse to Country.Australia.
                bool result = Enum.TryParse(ListDataGenerator.Instance.GetCountryList()[e.Position], out country);
                if (result)
                {
                  // Compatibility is judged from the status captured when the settings arrived,
                  // not re-read for each selection.
                  if (HasCompatibalFirmware(status?.Inverter?.FirmwareVersion, status?.OuijaBoard?.SoftwareVersion, country))
                  {

                    if (m_bShowAssignCountryHint)
                    {
                      // The callback passed after null puts the spinner back on the stored
                      // SafetyCountry and clears the flag, so the selection event this raises only
                      // re-arms the flag without a second warning.
                      MessageDialogHandler.ShowMessageWithTwoButtons(GetString(Resource.String.setting_install_setting_message_title_warning),
                                    GetString(Resource.String.setting_install_setting_country_message_content),
                                    GetString(Resource.String.setting_common_ok),
                                    GetString(Resource.String.setting_common_cancel),
                                   false, null, () =>
                                   {
                                     var index = ListDataGenerator.Instance.GetCountryList().IndexOf(HardwareSettings.Instance.SafetyCountry.ToString());
                                     var sp = FindViewById<Spinner>(Resource.Id.spinner_installer_country);
                                     m_bShowAssignCountryHint = false;
                                     sp.SetSelection(index);

                                   });
                    }
                    m_bShowAssignCountryHint = true;
                  }
                  else
                  {
                    // An unsupported country is not kept: the note's action moves the spinner to
                    // Australia, which raises a new selection event that is checked again.
                    MessageDialogHandler.ShowMessageWithOneButton("Note", $"The inverter firmware version: {status?.Inverter?.FirmwareVersion} and ROSS version: {status?.OuijaBoard?.SoftwareVersion} does not support {country}, will default to" + " Australia.", "Ok", () =>
                      {
                        var index = ListDataGenerator.Instance.GetCountryList().IndexOf(Country.Australia.ToString());
                        spinner.SetSelection(index);
                      }, true);
                  }
                }
              }
              catch
              {
                // On an error inside the handler, an armed flag causes the stored country to be
                // restored and the flag cleared.
                if (m_bShowAssignCountryHint)
                {
                  var index = ListDataGenerator.Instance.GetCountryList().IndexOf(HardwareSettings.Instance.SafetyCountry.ToString());
                  var sp = FindViewById<Spinner>(Resource.Id.spinner_installer_country);
                  m_bShowAssignCountryHint = false;
                  sp.SetSelection(index);
                }
              } 
            };

          var temp = HardwareSettings.Instance.DischargeDepth;
        }
        catch (Exception )
        {
          // A failure while updating the spinner is reported as a failed load; OK returns to
          // MainActivity.
          MessageDialogHandler.ShowMessageWithOneButton(GetString(Resource.String.setting_install_setting_message_title_warning),
                      GetString(Resource.String.setting_install_setting_message_fail),
                      GetString(Resource.String.setting_common_ok), () =>
                      {
                        Intent intent = new Intent(this, typeof(MainActivity));
                        StartActivity(intent);
                      }, true);
        }
      });
      
    }

    public bool HasCompatibalFirmware(string firmwareVersion, string rossVersionString, Country country)
    {
      // Compatibility is a string match between the enum name and the names returned for this
      // firmware and ROSS pair; null versions are passed on unchanged.
      var countryList = ListDataGenerator.Instance.GetCompatibleCountriesForFirmware(firmwareVersion, rossVersionString);
      return countryList.Contains(country.ToString());
    }

    private void ProcessUIWithModifiedInstallerSetting()
    {
      // Posted even though OnCreate runs on the main thread, so this work happens after OnCreate
      // returns.
      new Handler(Looper.MainLooper).Post(() =>
      {
        var spinner = FindViewById<Spinner>(Resource.Id.spinner_installer_country);
        spinner.SetSelection(ListDataGenerator.Instance.GetCountryList().
            IndexOf(HardwareSettings.Instance.SafetyCountry.ToString()));

        SystemStatus ss = null;
        // Status is captured once here and reused by every later selection event.
        HardwareStatusHandler.Instance.WorkWithReadyStatus(status =>
        {
          ss = status;
        });
        // Same selection logic as in ProcessReceivedInstallerSetting, but using the status
        // captured just above.
        spinner.ItemSelected += (s, e) =>
        {
            try
            {
              Country country = Country.Australia;
              bool result = Enum.TryParse(ListDataGenerator.Instance.GetCountryList()[e.Position], out country);
              if (result)
              {
                if (HasCompatibalFirmware(ss?.Inverter?.FirmwareVersion, ss?.OuijaBoard?.SoftwareVersion, country))
                {

                  if (m_bShowAssignCountryHint)
                  {
                    MessageDialogHandler.ShowMessageWithTwoButtons(GetString(Resource.String.setting_install_setting_message_title_warning),
                                  GetString(Resource.String.setting_install_setting_country_message_content),
                                  GetString(Resource.String.setting_common_ok),
                                  GetString(Resource.String.setting_common_cancel),
                                 false, null, () =>
                                 {
                                   var index = ListDataGenerator.Instance.GetCountryList().IndexOf(HardwareSettings.Instance.SafetyCountry.ToString());
                                   var sp = FindViewById<Spinner>(Resource.Id.spinner_installer_country);
                                   m_bShowAssignCountryHint = false;
                                   sp.SetSelection(index);

                                 });
                  }
                  m_bShowAssignCountryHint = true;
                }
                else
                {
                  MessageDialogHandler.ShowMessageWithOneButton("Note", $"The inverter firmware version: {ss?.Inverter?.FirmwareVersion} and ROSS version: {ss?.OuijaBoard?.SoftwareVersion} does not support {country}, will default to" + " Australia.", "Ok", () =>
                  {
                    var index = ListDataGenerator.Instance.GetCountryList().IndexOf(Country.Australia.ToString());
                    spinner.SetSelection(index);
                  }, true);
                }
              }
            }
            catch
            {
              if (m_bShowAssignCountryHint)
              {
                var index = ListDataGenerator.Instance.GetCountryList().IndexOf(HardwareSettings.Instance.SafetyCountry.ToString());
                var spinner2 = FindViewById<Spinner>(Resource.Id.spinner_installer_country);
                m_bShowAssignCountryHint = false;
                spinner2.SetSelection(index);
              }
            }
        };

      });
    }

    private bool SaveSetting()
    {
      try
      {
        // Reads the spinner's current item, not the last selection the handler accepted.
        var spinner = FindViewById<Spinner>(Resource.Id.spinner_installer_country);
        Country country = Country.Australia;
        // A null or unparseable item falls back to Australia, so the method returns false only
        // when an exception is thrown while reading the spinner or setting SafetyCountry.
        HardwareSettings.Instance.SafetyCountry = Enum.TryParse((String)spinner.SelectedItem, out country) ? country : Country.Australia;
        return true;
      }
      catch (Exception ex)
      {
        // Logs the exception with this class and method as its location; returning false makes
        // OnNextButtonPressed show the save-failure warning.
        ExceptionHandler.HandleException(new ExceptionProperties() { ThrownException = ex, ExceptionLocation = new ExceptionLocation()
        { Class = nameof(SettingInstallerSettingCountry), Method = nameof(SaveSetting), NameSpace = nameof(LorviTix) } });
        return false;
      }
    }
    #endregion
  }
}
