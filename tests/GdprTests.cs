/*
 * Checks the GDPR consent flow by booting in chosen cultures and reading back what the game told
 * its services. The popup appears only for an EU or unknown region while GDPR is enabled, and an
 * answer holds for one consent version. A server record can clear that answer, be overruled by a
 * newer local one, or wait for the GDPR data to arrive.
 */
using System;
using System.Globalization;
using System.Linq;
using Core.GDPR;
using Core.Localisation;
using Core.Utils;
using EvrarioObjects;
using UI.Popups;
using UnityEngine;
using Xunit;

public class GdprTests : IDisposable
{
    /// <summary>
    /// Every start sets en-US before it changes the settings, so the changer sets the device's
    /// culture, on restarts too.
    /// </summary>
    private static void BootIn(string culture, bool gdprEnabled = true)
    {
        Harness.Boot(json =>
        {
            json["gdpr"]["enabled"] = gdprEnabled;
            CultureInfo.CurrentCulture = new CultureInfo(culture);
        });
    }

    /// <summary>
    /// The stand-ins' last line that starts so: what the game last told that service.
    /// </summary>
    private static string Last(string call)
    {
        // LINQ's Last throws when no line matches, so a service that was never called fails the
        // test with an exception rather than an assertion.
        return ServiceLog.Calls.Last(line => line.StartsWith(call));
    }

    private static void Agree()
    {
        // Button 0 is the agree button, as the consent that follows shows; the step lets the popup
        // close.
        Harness.Find<PopUpGDPR>().OnButtonPressed(0);
        Engine.Step();
    }

    /// <summary>
    /// The server's record of version "1" and of the device consent, which matches the device.
    /// </summary>
    private static void SetRecord(string status, long deviceTime)
    {
        // Clearing the call list first means later checks see only the calls made in response to
        // this record.
        ServiceLog.Calls.Clear();
        GDPRManager.Instance.SetConsentRecord(new GDPRConsentRecord
        {
            consents = new[]
            {
                new GDPRConsentRecord.Consent { consentID = "1", status = status, deviceTime = deviceTime },
                new GDPRConsentRecord.Consent { consentID = GDPRManager.DEVICE_CONSENT, status = "consented", deviceTime = deviceTime }
            }
        });
    }

    /// <summary>
    /// GDPRManager never leaves EvrarioEvents.GameSettingsUpdated, so a closed game's manager
    /// would sync its record into the saves of later starts; it is dropped after each test.
    /// </summary>
    public void Dispose()
    {
        GDPRManager.Instance.SetConsentRecord(null);
    }

    [Fact]
    public void AnEUPlayerIsAskedOnceAndAgreeingGivesConsent()
    {
        BootIn("de-DE");
        Assert.NotNull(Harness.Find<PopUpGDPR>());
        // Version 1's text is shown, and ads are refused until the player answers.
        Assert.Equal(TextManager.Get("GDPR.Text.1"), Harness.Text("Text"));
        Assert.Equal("Ads: consent False", Last("Ads: consent"));

        Agree();
        Assert.Null(Harness.Find<PopUpGDPR>());
        Assert.Equal("Ads: consent True", Last("Ads: consent"));

        Harness.Restart();
        Assert.Null(Harness.Find<PopUpGDPR>());
        Assert.Equal("Ads: consent True", Last("Ads: consent"));
        // On restart, the saved answer is sent to the server with the time it was agreed.
        Assert.True(Harness.Logged("GDPRServer: 1 agreed True at " + SaveDataManager.GetLong("time_agreed_", "1", 0)));
    }

    [Fact]
    public void OnlyAnEUOrUnknownRegionIsAskedWhileGdprIsOn()
    {
        Harness.Boot();
        Assert.Null(Harness.Find<PopUpGDPR>());
        // A default boot uses en-US, whose region is outside the EU, so no popup is shown and ads
        // get consent.
        Assert.Equal("Ads: consent True", Last("Ads: consent"));

        // A language with no country gives an empty region.
        BootIn("zh-Hans");
        Assert.NotNull(Harness.Find<PopUpGDPR>());

        BootIn("de-DE", false);
        Assert.Null(Harness.Find<PopUpGDPR>());
    }

    [Fact]
    public void AnAnswerHoldsForItsOwnVersionOnly()
    {
        BootIn("de-DE");
        Agree();
        Harness.Restart();

        GDPRData next = ScriptableObject.CreateInstance<GDPRData>();
        next.version = "2";
        GDPRManager.Instance.SetGDPRData(next);
        // Switching to version 2 drops consent at once, since the saved answer was for version 1.
        Assert.Equal("Ads: consent False", Last("Ads: consent"));

        GDPRManager.Instance.CheckGPDR();
        Agree();
        Assert.True(SaveDataManager.GetBool("agreed_", "2"));
        Assert.Equal("Ads: consent True", Last("Ads: consent"));
    }

    [Fact]
    public void AnAdminRevokeClearsTheAnswer()
    {
        BootIn("de-DE");
        Agree();

        SetRecord("admin_revoked", 0);
        Assert.Equal("Ads: consent False", Last("Ads: consent"));
        Assert.False(SaveDataManager.GetBool("agreed_", "1"));
        // The time is stored as 0 rather than removed, because the default of -1 is not what comes
        // back.
        Assert.Equal(0, SaveDataManager.GetLong("time_agreed_", "1", -1));
        Assert.False(Harness.Logged("GDPRServer"));
    }

    [Fact]
    public void OnlyALocalAnswerNewerThanTheServersIsPushed()
    {
        BootIn("de-DE");
        Agree();

        SetRecord("refused", long.MaxValue);
        // The server's time is newer than the local answer, so nothing is sent to the server.
        Assert.False(Harness.Logged("GDPRServer"));

        SetRecord("refused", 0);
        Assert.True(Harness.Logged("GDPRServer: 1 agreed True"));
        Assert.Equal("Ads: consent True", Last("Ads: consent"));

        // A record that comes before the GDPR data waits for it.
        GDPRManager.Instance.SetGDPRData(null);
        SetRecord("refused", 0);
        Assert.False(Harness.Logged("GDPRServer: 1"));
        GDPRData data = ScriptableObject.CreateInstance<GDPRData>();
        data.version = "1";
        GDPRManager.Instance.SetGDPRData(data);
        Assert.True(Harness.Logged("GDPRServer: 1 agreed True"));
    }

    [Fact]
    public void DeviceTrackingOffWithdrawsConsentAndMovesItsTimeOnlyWhenItFlips()
    {
        BootIn("de-DE");
        Agree();
        // A device-consent time of 5 shows whether a later resume rewrites it.
        SaveDataManager.SetLong("time_agreed_", GDPRManager.DEVICE_CONSENT, 5);

        Engine.Pause(false);
        // With tracking still enabled, the device consent does not flip, so a resume keeps the
        // time.
        Assert.Equal(5, SaveDataManager.GetLong("time_agreed_", GDPRManager.DEVICE_CONSENT, 0));

        Application.advertisingTrackingEnabled = false;
        Engine.Pause(false);
        Assert.NotEqual(5, SaveDataManager.GetLong("time_agreed_", GDPRManager.DEVICE_CONSENT, 0));
        Assert.Equal("Ads: consent False", Last("Ads: consent"));
        Assert.Equal("AppsFlyer: device tracking disabled True", Last("AppsFlyer: device tracking"));
    }
}
