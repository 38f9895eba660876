/*
 * Shows a countdown badge with an animal's picture, counting the platforms left before a given
 * platform number, then plays an exit animation and removes itself. Configure must run first to
 * set the target platform and the image. Update then recomputes the count each frame from
 * Gameplay's platform total. The GameOver event destroys the widget at once.
 */
using UI;
using UnityEngine;
using UnityEngine.UI;

public class AnimalNotificationWidget : BaseBehaviour
{
    private const string ANIM_ANIMALRESCUEPREVIEWIN = "AnimalRescuePreviewIn";
    private const string ANIM_ANIMALRESCUELOOP = "AnimalRescueLoop";
    private const string ANIM_ANIMALRESCUEPREVIEWOUT = "AnimalRescuePreviewOut";

    [SerializeField] private UIAnimator m_anim;
    [SerializeField] private Text m_numberText;
    [SerializeField] private Image m_image;

    private int m_platformNum;
    private int m_numLeft;
    private bool m_isDestroying = false;
    private PlayerModelAccessor m_accessor;

    protected override void Awake()
    {
        base.Awake();
        GameEvents.GameOver += Die;
    }
    protected override void OnDestroy()
    {
        base.OnDestroy();
        GameEvents.GameOver -= Die;
    }

    public void Configure(int num, string id)
    {
        m_accessor = InventoryItemThemeManager.Instance.GetItemInformation(id) as PlayerModelAccessor;
        m_image.sprite = m_accessor.displayImage;
        m_platformNum = num;
        m_numLeft = (m_platformNum - Gameplay.Instance.GetNumPlatforms());

    }

    protected override void Update()
    {
        base.Update();
        // Example: with target platform 10 and 7 platforms placed, the badge shows 10 - 7 - 1 = 2.
        m_numLeft = (m_platformNum - Gameplay.Instance.GetNumPlatforms()) - 1;
        if (m_numLeft <= 0 && !m_isDestroying)
        {
            // The flag makes the exit animation start only once, not again on every frame after
            // the count reaches zero.
            m_isDestroying = true;
            m_anim.PlayAnimation(ANIM_ANIMALRESCUEPREVIEWOUT, Die);

        }
        else
        {
            m_numberText.text = m_numLeft.ToString();
        }
    }

    private void Die()
    {
        Destroy(gameObject);
    }
}
