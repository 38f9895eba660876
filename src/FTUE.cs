using Core.Utils;
using UnityEngine;

/// <summary>
/// The first run's tutorial, in steps: 1, hold to grow the plank; 2, let go and reach the first
/// platform. Its end is saved as "end_of_ftue_time" (epoch ms), so later runs have no tutorial.
/// </summary>
public class FTUE : MonoSingleton<FTUE>
{
    private const string END_OF_FTUE_KEY = "end_of_ftue_time";

    private int m_step;

    protected override void Init()
    {
        GameEvents.StartGame += HandleStartGame;
        GameEvents.ArrivedAtPlatform += HandleArrivedAtPlatform;
        InputEvents.Input += HandleInput;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        GameEvents.StartGame -= HandleStartGame;
        GameEvents.ArrivedAtPlatform -= HandleArrivedAtPlatform;
        InputEvents.Input -= HandleInput;
    }

    public bool GetActive(int step)
    {
        return m_step == step;
    }

    private void HandleStartGame()
    {
        if (SaveDataManager.GetLong(END_OF_FTUE_KEY, -1) < 0)
        {
            m_step = 1;
            GameEvents.SendStartTutorialEvent();
        }
    }

    private void HandleInput(InputEvents.PressType press)
    {
        if (m_step == 1 && press == InputEvents.PressType.DOWN)
        {
            m_step = 2;
        }
    }

    private void HandleArrivedAtPlatform()
    {
        if (m_step == 2)
        {
            // It ends a frame later, so that the platform made at this arrival, which reads the
            // step in its Start, is made in step 2.
            Invoke(EndTutorial, 0f);
        }
    }

    private void EndTutorial()
    {
        m_step = 0;
        SaveDataManager.SetLong(END_OF_FTUE_KEY, Date.GetEpochTimeMills());
        SaveDataManager.Instance.Save(false);
        GameEvents.SendEndTutorialEvent();
    }
}
