using Core.GDPR;
using Core.Localisation;
using Core.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace UI.Popups
{
    /// <summary>
    /// Asks for consent to the text of one GDPR version. Button 0 agrees and button 1 refuses; the
    /// answer and its time are saved under that version before the popup closes.
    /// </summary>
    public class PopUpGDPR : PopupBase
    {
        private const string TEXT_KEY = "GDPR.Text.";

        [SerializeField] private Text m_text;

        private GDPRData m_data;

        public void Configure(GDPRData data)
        {
            m_data = data;
            m_text.text = TextManager.Get(TEXT_KEY + data.version);
        }

        public override void OnButtonPressed(int button)
        {
            SaveDataManager.SetBool("agreed_", m_data.version, button == 0);
            SaveDataManager.SetLong("time_agreed_", m_data.version, Date.GetEpochTimeMills());
            SaveDataManager.Instance.Save(false);
            base.OnButtonPressed(button);
        }
    }
}
