namespace Core.Utils
{
    /// <summary>
    /// Usage figures; the install time is the first start's, in epoch milliseconds.
    /// </summary>
    public class UseStatsManager : MonoSingleton<UseStatsManager>
    {
        private const string INSTALL_TIME_KEY = "install_time";

        protected override void Init()
        {
            if (GetInstallTime() == 0)
            {
                SaveDataManager.SetLong(INSTALL_TIME_KEY, Date.GetEpochTimeMills());
                SaveDataManager.Instance.Save(false);
            }
        }

        public long GetInstallTime()
        {
            return SaveDataManager.GetLong(INSTALL_TIME_KEY);
        }
    }
}
