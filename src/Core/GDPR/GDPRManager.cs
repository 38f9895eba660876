/*
 * Decides whether ads and analytics may track the player by combining the OS advertising-tracking
 * flag (fetched at Init and on every resume), the saved popup answer keyed by the GDPR data
 * version, and a server consent record. Answers and timestamps live in SaveDataManager under the
 * "agreed_" and "time_agreed_" prefixes, one entry per consent id: the device id plus the data
 * version. SetGDPRData, SetConsentRecord and the game-settings event can arrive in any order, and
 * UpdateRecord reconciles local and server state once settings and record exist and data is
 * non-null. UpdateConsent then pushes the final flag to ads, analytics and tracking.
 */
using System;
using UI.Popups;
using UnityEngine;

using EvrarioObjects;
using EvrarioServer;

using Evrario;
using Core.Ads;
using Core.Utils;

namespace Core.GDPR
{
	public class GDPRManager : MonoSingleton<GDPRManager> 
	{
		/// <summary>
		/// Consent id for the OS tracking flag, stored and synced next to the per-version popup
		/// consent.
		/// </summary>
		public const string DEVICE_CONSENT = "device_constent";
		private const string CONSENTED = "consented";
		private const string REFUSED = "refused";
		private const string ADMIN_REVOKED = "admin_revoked";

		private GDPRData m_data;
		private GDPRServer m_server;
		private GDPRConsentRecord m_record;
		private bool m_popupShown;
		private bool m_trackingEnabled;
		private bool m_constentGiven;
		/// <summary>
		/// Also true when the region is null or empty, so an unknown region is handled as needing
		/// consent.
		/// </summary>
		private bool m_euCountry;
		private bool m_hasGameSettings;
		/// <summary>
		/// Hash of the advertising id, or of the current time when tracking is off, so in that case
		/// a new value comes with every callback.
		/// </summary>
		private string m_anonymous_idfa;

		protected override void Init()
		{ 
			m_server = new GDPRServer(null);
			Evrario.Utils.EvrarioEvents.GameSettingsUpdated += HandleGameSettingsUpdated;

			CheckEUCountry(); 

			// Until this callback fires m_trackingEnabled stays false, so any earlier
			// UpdateConsent denies consent for EU players.
			Application.RequestAdvertisingIdentifierAsync(GotAdvertisingIdentifier);
		}

		private void GotAdvertisingIdentifier(string advertisingId, bool trackingEnabled, string error)
		{
			m_trackingEnabled = trackingEnabled;
			if( trackingEnabled )
			{
				m_anonymous_idfa = advertisingId.CalculateMD5Hash();
			}
			else
			{
				m_anonymous_idfa = Date.GetEpochTimeMills().ToString().CalculateMD5Hash();
			}

			bool lastConstent = SaveDataManager.GetBool("agreed_", DEVICE_CONSENT, false);

			// A -1 from GetInt means nothing was saved yet; the timestamp is rewritten only on a
			// real change, so server comparisons use the time the flag last flipped, not every
			// resume.
			if( lastConstent != m_trackingEnabled || SaveDataManager.GetInt("agreed_", DEVICE_CONSENT, -1) == -1 )
			{
				long timeAgreed = Date.GetEpochTimeMills();

				SaveDataManager.SetBool("agreed_", DEVICE_CONSENT, m_trackingEnabled);
				SaveDataManager.SetLong("time_agreed_", DEVICE_CONSENT, timeAgreed);
				MonoSingleton<SaveDataManager>.Instance.Save(false);

			}

			UpdateConsent();
		}

		public string GetAnonIDFA()
		{
			return m_anonymous_idfa;
		}

		/// <summary>
		/// Null data is accepted and leaves m_constentGiven as it was; the record sync runs here
		/// only if record and settings arrived earlier.
		/// </summary>
		public void SetGDPRData(GDPRData data)
		{
			m_data = data;

			if( m_data != null )
			{
				m_constentGiven = SaveDataManager.GetBool("agreed_", m_data.version, false);
			}

			if( m_record != null && m_hasGameSettings )
			{
				UpdateRecord();
			}

			UpdateConsent();
		}

		/// <summary>
		/// m_popupShown is never reset, so the popup appears at most once per session; PopupClosed
		/// rereads the saved answer afterwards.
		/// </summary>
		public void CheckGPDR()
		{
			if(IsItTimeForGPDR())
			{
				PopUpGDPR gdpr = PopupBase.ShowPopup<PopUpGDPR>("Prefabs/Popups/PopUpGDPR", PopupClosed);
				gdpr.Configure(m_data);
				m_popupShown = true;
			}
		}

		public bool IsItTimeForGPDR()
		{
			if(!m_popupShown && m_data != null)
			{
				GameSettings settings = MonoSingleton<GameSettingsManager>.Instance.GetGameSettings();
				if(settings.gdpr.enabled && m_euCountry && !HasAnsweredGDPR())
				{
					return true;
				}
			}

			return false;
		}

		public bool HasAnsweredGDPR()
		{
			// Outside the EU this is always true; in the EU any stored value for the current
			// version counts as answered.
			return !m_euCountry || (m_data != null && SaveDataManager.GetInt("agreed_",m_data.version, -1)!= -1);
		}

		private void PopupClosed(int button)
		{
			m_constentGiven = SaveDataManager.GetBool("agreed_", m_data.version, false);
			UpdateConsent();
		}

		private void HandleGameSettingsUpdated()
		{
			long timeAgreed = SaveDataManager.GetLong("time_agreed_", DEVICE_CONSENT, 0);
			// Sent on every settings update regardless of server state, with timestamp 0 if none
			// was ever saved.
			m_server.UpdateGDPRAgreed(DEVICE_CONSENT, m_trackingEnabled, timeAgreed);

			CheckEUCountry();

			m_hasGameSettings = true;
			if(m_record!=null)
			{
				UpdateRecord();
			}
		}

		private void CheckEUCountry()
		{
			string region = MonoSingleton<DeviceSettingsManager>.Instance.Settings.GetRegion();
			GameSettings settings = MonoSingleton<GameSettingsManager>.Instance.GetGameSettings();
			// Example: region "de" is upper-cased to "DE" and looked up in the configured list.
			m_euCountry = string.IsNullOrEmpty(region) || Array.IndexOf(settings.gdpr.euCountries, region.ToUpper()) != -1;
		}

		public void SetConsentRecord(GDPRConsentRecord record)
		{
			m_record = record;

			// Needs the record, game settings and the GDPR data; whichever arrives last triggers the sync.
			if( m_hasGameSettings )
			{
				UpdateRecord();
			}
		}

		private void UpdateRecord()
		{
			if( m_data == null )
			{
				return;
			}

			m_constentGiven = SaveDataManager.GetBool("agreed_", m_data.version, false);
			long timeAgreed = SaveDataManager.GetLong("time_agreed_", m_data.version, 0);

			long timeAgreedDevice = SaveDataManager.GetLong("time_agreed_", DEVICE_CONSENT, 0);

			UpdateConsentRecord(m_record, m_constentGiven, timeAgreed, m_data.version);
			UpdateConsentRecord(m_record, m_trackingEnabled, timeAgreedDevice, DEVICE_CONSENT);

			// Reread because UpdateConsentRecord may have cleared the saved answer after an admin
			// revocation.
			m_constentGiven = SaveDataManager.GetBool("agreed_", m_data.version, false);

			UpdateConsent();
		}

		/// <summary>
		/// Uploads the local answer when the server has no entry for consentID, or when they differ
		/// and the server's deviceTime is older. Example: local agreed at 500, server refused at
		/// 300, so it uploads; server at 600, nothing is sent. Admin revocation wipes the local
		/// answer and forces both sides false, so nothing is uploaded. An unknown status counts as
		/// not agreed.
		/// </summary>
		private void UpdateConsentRecord(GDPRConsentRecord record, bool agreed, long timeStamp, string consentID)
		{
			bool consentExists = false;
			bool recordAgreed = false;
			if( record != null )
			{
				for(int i = 0; i < record.consents.Length;i++)
				{
					if( record.consents[i].consentID == consentID )
					{
						consentExists = true;
						switch(record.consents[i].status)
						{
							case CONSENTED:
								recordAgreed = true;
								break;
							case REFUSED:
								recordAgreed = false;
								break;
							case ADMIN_REVOKED:
								SaveDataManager.SetBool("agreed_", consentID, false);
								SaveDataManager.SetLong("time_agreed_", consentID, 0);
								MonoSingleton<SaveDataManager>.Instance.Save(false);
								agreed = false;
								recordAgreed = false;
								break;
						}

						if( agreed != recordAgreed && record.consents[i].deviceTime < timeStamp )
						{
							m_server.UpdateGDPRAgreed(consentID, agreed, timeStamp);
						}
					}
				}
			}

			if( !consentExists )
			{
				m_server.UpdateGDPRAgreed(consentID, agreed, timeStamp);
			}
		}

		private void OnApplicationPause(bool pause)
		{
			if( !pause )
			{
				// Re-fetched so a tracking change made in OS settings while paused is applied.
				Application.RequestAdvertisingIdentifierAsync(GotAdvertisingIdentifier);

				CheckGPDR();
			}
		}

		private void UpdateConsent()
		{
			// Outside the EU consent is always granted; inside it needs both OS tracking and the
			// popup answer.
			bool constent = !m_euCountry || ( m_trackingEnabled && m_constentGiven);
			MonoSingleton<AdsManager>.Instance.SetConsent(constent);

			try{
				UnityEngine.Analytics.Analytics.enabled = constent;
				UnityEngine.Analytics.Analytics.deviceStatsEnabled = constent;
				UnityEngine.Analytics.Analytics.limitUserTracking = !constent;
				UnityEngine.Analytics.PerformanceReporting.enabled = constent;
			}catch {}

			// The tracking calls are skipped until the player has answered, so an unanswered EU
			// player leaves them untouched.
			if( HasAnsweredGDPR() )
			{
				try{
					AppsFlyer.setDeviceTrackingDisabled(!constent);
					AppsFlyer.stopTracking(!constent);
				}catch {}
			}
		}

	}

}
