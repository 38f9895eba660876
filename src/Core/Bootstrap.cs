/*
 * Abstract singleton MonoBehaviour that starts the app's services. On Awake it builds an ordered
 * list of init actions, lets a subclass amend it, and then runs every action in order. Later steps
 * can rely on singletons touched earlier: InitAnalytics reads Server.Instance, which InitServer
 * has already created. Subclasses must supply the cross-promotion and interstitial steps and may
 * override any virtual step. After startup it flushes or restarts analytics tracking on pause and
 * resume, and turns the Escape key into a system back event.
 */
using UnityEngine;
using Core.Utils;
using UI;
using Core.Ads;
using Core.Audio;
using Core.GDPR;
using Core.Debugging;
using Core.Analytics;
using Core.Events;
using Core.Localisation;
using Evrario;
using Evrario.Market;
using SharedSystems;
using System;
using System.Collections.Generic;

namespace Core
{
    public abstract class Bootstrap : MonoSingleton<Bootstrap>
    {
        [SerializeField]
        protected Canvas m_canvas;
        [SerializeField]
        private GDPRData m_gdprData;
        [SerializeField]
        protected GameObject m_prefabThemeManager;

        /// <summary>
        /// Run top to bottom in Awake. Protected so AmmendInitList can insert, remove or reorder
        /// steps; an action added twice runs twice.
        /// </summary>
        protected List<Action> m_initList = new List<Action>();

        protected Bootstrap() { }

        protected override void Init()
        {
        }

        protected override void Awake()
        {
            base.Awake();

            // Only iPhone builds get a fixed 60 fps target; other platforms keep Unity's default
            // frame rate.
            if (Application.platform == RuntimePlatform.IPhonePlayer)
                Application.targetFrameRate = 60;

            // The list must be built and amended before the loop, or a subclass's changes would
            // not take effect.
            GenerateInitList();
            AmmendInitList();

            // Steps run one after another on the main thread. An exception in one step leaves
            // Awake and skips all later steps. An action that changes m_initList while the loop
            // runs makes the foreach throw.
            foreach (Action action in m_initList)
            {
                action();
            }
        }

        /// <summary>
        /// Order is a dependency chain. For example, InitServer must come before InitAnalytics,
        /// which reads the server's auth details, and before SendBootUAEvents, which is last.
        /// </summary>
        private void GenerateInitList()
        {
            m_initList.Add(InitDebugger);
            m_initList.Add(InitUnversionedClass);
            m_initList.Add(InitFacebook);
            m_initList.Add(TextManager.Initialize);
            m_initList.Add(InitServer);
            m_initList.Add(InitMappingsShouldNowBeSet);
            m_initList.Add(InitGameSettings);
            m_initList.Add(InitPlayerHandler);
            m_initList.Add(InitSaveDataManager);
            m_initList.Add(InitThemeManager);
            m_initList.Add(InitMenuObserver);
            m_initList.Add(InitRateAppManager);
            m_initList.Add(InitCrossPromotionManager);
            m_initList.Add(InitHapticFeedback);
            m_initList.Add(AudioManager.Instantiate);
            m_initList.Add(InitAppDelegateLoudspeaker);
            m_initList.Add(InitCrossPromotionInterstitialsAndBanners);
            m_initList.Add(InitAnalytics);
            m_initList.Add(InitNotifications);
            m_initList.Add(InitAdsManager);
            m_initList.Add(InitAdsCanShowInterstitial);
            m_initList.Add(InitProductManager);
            m_initList.Add(InitDeviceSettingsManager);
            m_initList.Add(InitScreenManager);
            m_initList.Add(InitInventoryItemManager);
            m_initList.Add(InitUseStats);
            m_initList.Add(InitGDPR);
            m_initList.Add(InitAppsFlyer);
            m_initList.Add(InitSoomla);
            m_initList.Add(SendBootUAEvents);
        }

        protected virtual void AmmendInitList()
        {
        }

        protected virtual void InitDebugger()
        {
            Debugger.Init(typeof(Systems), null);
        }

        /// <summary>
        /// The type is looked up by name at runtime, and the step is skipped if no such type is
        /// found. The new instance is discarded, so any effect comes from its constructor.
        /// </summary>
        protected virtual void InitUnversionedClass()
        {
            string className = "UnversionedClass";
            Type type = Type.GetType(className);
            if (type != null)
                Activator.CreateInstance(type);
        }

        protected virtual void InitMappingsShouldNowBeSet()
        {
            ServerObjectBase.SetAllMappingsShouldNowBeCreated(true);
        }

        protected abstract void InitCrossPromotionInterstitialsAndBanners();

        protected virtual void InitFacebook()
        {
            // The SDK is initialised only once; on later calls the app is just reported as
            // activated again.
            if (!Facebook.Unity.FB.IsInitialized)
                Facebook.Unity.FB.Init(FBInitCallback, FBOnHideUnity);
            else
                Facebook.Unity.FB.ActivateApp();
        }

        protected virtual void InitServer()
        {
            Server.Instance.Touch();
        }

        protected virtual void InitGameSettings()
        {
            GameSettingsManager.Instance.Touch();
        }

        protected virtual void InitSaveDataManager()
        {
            SaveDataManager.Instance.Touch();
        }

        protected virtual void InitAnalytics()
        {
            // An empty player id is passed on as null, so the handler sees either null or a real
            // id.
            if (string.IsNullOrEmpty(Server.Instance.AuthDetails.authPlayerId))
                Handler.Initialize(null);
            else
                Handler.Initialize(Server.Instance.AuthDetails.authPlayerId);

            // Runs after Handler.Initialize so subclasses can wire events into an initialised
            // handler.
            AssignEventsToAnalyticsHandler();
        }

        protected virtual void InitNotifications()
        {
            LocalPushNotification.CancelAllLocalNotifications();
        }

        protected virtual void InitAdsManager()
        {
            AdsManager.Instance.Touch();
            AdsManager.Instance.SetBannerPosition(AdsManager.BannerPosition.BOTTOM);
            // Banners stay off on devices that SlowDeviceCheck reports as slow; an interstitial is
            // still preloaded.
            AdsManager.Instance.EnableBannerAds(!SlowDeviceCheck.IsSlowDevice());
            AdsManager.Instance.LoadInterstitial();
        }

        protected virtual void InitProductManager()
        {
            ProductManager.Instance.Touch();
        }

        protected virtual void InitAppsFlyer()
        {
            AppsFlyerSetup.Instance.Touch();
            AppsFlyerSetup.Instance.InitialiseAppsFlyer();
        }

        protected virtual void InitSoomla()
        {
        }

        protected virtual void InitScreenManager()
        {
            ScreenManager.Instance.SetRootCanvas(m_canvas);
        }

        protected virtual void InitUseStats()
        {
            UseStatsManager.Instance.Touch();
        }

        protected virtual void InitGDPR()
        {
            // The data is set before the check so that CheckGPDR works with this object's
            // serialized GDPRData.
            GDPRManager.Instance.SetGDPRData(m_gdprData);
            GDPRManager.Instance.CheckGPDR();
        }

        private void SendBootUAEvents()
        {
        }

        protected virtual void InitMenuObserver()
        {
            MenuObserver.Instance.Touch();
        }

        protected virtual void InitPlayerHandler()
        {
            PlayerHandler.Instance.Touch();
        }

        protected virtual void InitRateAppManager()
        {
            RateAppManager.Instance.Touch();
        }

        protected virtual void InitCrossPromotionManager()
        {
            CrossPromotionManager.Instance.Touch();
        }

        protected virtual void InitHapticFeedback()
        {
            HapticFeedbackManager.Instance.Touch();
        }

        protected virtual void InitAppDelegateLoudspeaker()
        {
            AppDelegateLoudspeaker.Instance.SetReadyForMessages();
            // On a memory warning, HandleRecievedMemoryWarning frees unused Unity assets and the
            // web image cache.
            AppDelegateLoudspeaker.ReceivedMemoryWarning += HandleRecievedMemoryWarning;
        }

        protected virtual void InitDeviceSettingsManager()
        {
            DeviceSettingsManager.Instance.Touch();
        }

        protected virtual void InitInventoryItemManager()
        {
            InventoryItemManager.Instance.Touch();
        }

        protected virtual void InitThemeManager()
        {
            if (m_prefabThemeManager != null)
                Instantiate(m_prefabThemeManager);
        }

        public void OnApplicationPause(bool paused)
        {
            // Going to the background ends the time-spent window and flushes the analytics session
            // and the server queue. Coming back goes through ProcessUnPause.
            if (paused)
            {
                AnalyticUAEvents.EndYTimeSpentInXHours();

                Handler.FlushSession();
                Server.Instance.FlushQueue();
            }
            else
            {
                ProcessUnPause();
            }
        }

        /// <summary>
        /// On resume it checks the sessions-in-window event before starting a new time-spent
        /// window. It reports activation to Facebook only if the SDK is initialised, then asks the
        /// ads manager to lock the screen.
        /// </summary>
        private void ProcessUnPause()
        {
            AnalyticUAEvents.TryToSendEventYSessionsInXHours();
            AnalyticUAEvents.BeginYTimeSpentInXHours();

            if (Facebook.Unity.FB.IsInitialized)
                Facebook.Unity.FB.ActivateApp();

            AdsManager.Instance.LockScreen();
        }

        private void HandleRecievedMemoryWarning()
        {
            Resources.UnloadUnusedAssets();
            WebImage.ClearCache();
        }

        /// <summary>
        /// Activation is reported only when initialisation succeeded; a failure is just logged and
        /// not retried here.
        /// </summary>
        private void FBInitCallback()
        {
            if (Facebook.Unity.FB.IsInitialized)
            {
                Facebook.Unity.FB.ActivateApp();
            }
            else
            {
                Debug.Log("Failed to Initialize the Facebook SDK");
            }
        }

        /// <summary>
        /// While Facebook UI hides the game, timeScale 0 freezes scaled time such as physics,
        /// animations and Time.deltaTime. It is set back to 1 when the game is shown again.
        /// </summary>
        private void FBOnHideUnity(bool isGameShown)
        {
            if (!isGameShown)
            {
                Time.timeScale = 0;
            }
            else
            {
                Time.timeScale = 1;
            }
        }
        protected abstract void InitAdsCanShowInterstitial();

        protected override void Update()
        {
            base.Update();

            // Unity also reports the Android back button as Escape, so both lead to the same
            // system back event.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                GeneralEvents.SendSystemBackPressedEvent();
            }
        }

        /// <summary>
        /// Empty hook that subclasses override to connect game events to the analytics handler.
        /// </summary>
        protected virtual void AssignEventsToAnalyticsHandler()
        {
        }
    }
}
