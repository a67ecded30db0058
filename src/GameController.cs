/*
 * Holds the state of one game run in a single shared instance: carrot counts and the carrot
 * multiplier, health and shield points, landing and hazard flags, stars, the sound setting and six
 * bonus flags. Instance() builds it lazily; the constructor takes the starting health from
 * GameBussinesManager and the sound setting from PlayerPrefsX. IncreaseCarrot and calculateStars
 * read the current level from ChallengeManager, compare run state with the thresholds in
 * GameBussinesManager's challengesList, and mark challenge conditions complete. reset restores
 * most run fields between runs, while ClearBonuses resets the bonus flags on its own.
 */
using System.Collections.Generic;

public class GameController
{
    private static GameController _instance;

    private static readonly string CURRENT_PARACHUTE_KEY = "key_parachute";
    private static readonly string CURRENT_HEAD_KEY = "key_head";
    private static readonly string CURRENT_BODY_KEY = "key_body";
    /// <summary>
    /// Relative path of the parachute data, kept beside the three appearance keys.
    /// </summary>
    private static readonly string PARACHUTE_FILENAME = "json/parachute";

    public bool isChange;

    public int currentCarrotCount { get; set; }
    public int currentGoldenCarrotCount { get; set; }
    public bool isDead { get; set; }
    public bool isHeliDead { get; set; }
    public bool isCriticalLanding { get; set; }
    public bool isHelicopterEvade { get; set; }
    public bool isAnvilDestroyed { get; set; }
    public bool isDuckDead { get; set; }
    public bool isSafeLanding { get; set; }
    public int totalPoints { get; set; }
    public int stars { get; set; }

    public int xFactor { get; set; }
    public bool xFactorChange { get; set; }
    public bool xFactorBeen { get; set; }

    public int protectPoints { get; set; }
    public int baloonCount { get; set; }
    /// <summary>
    /// The setter is private so changes go through SetSound, which also saves the value.
    /// </summary>
    public bool sound { get; private set; }

    public bool GetSound()
    {
        return sound;
    }

    public void SetSound(bool sound)
    {
        this.sound = sound;
        // Saved under "sound", the same key the constructor reads with a default of true, so the
        // choice lasts across sessions.
        PlayerPrefsX.SetBool("sound", sound);
    }

    private ChallengeManager challengeManager;

    /// <summary>
    /// Lazy creation with no locking, so the first call must not race with another thread.
    /// </summary>
    public static GameController Instance()
    {
        if (_instance == null)
        {
            _instance = new GameController();
        }
        return _instance;
    }

    private int currentHealth;

    private int challengeCarrots;

    private GameController()
    {
        challengeManager = ChallengeManager.Instance();
        currentCarrotCount = 0;
        isDead = false;
        isSafeLanding = false;
        isAnvilDestroyed = false;
        isCriticalLanding = false;
        isHelicopterEvade = true;
        baloonCount = 0;
        protectPoints = 0;
        xFactorBeen = false;
        totalPoints = 0;
        stars = 0;
        isStandHeight = false;
        isGoldenCarrotDestroyed = false;
        xFactor = 1;
        carrotCount = 0;
        xFactorChange = false;
        isDuckDead = false;
        challengeCarrots = 0;

        // Health starts at the configured life count, and calculateStars awards a star only if it
        // is still equal to it.
        currentHealth = GameBussinesManager.Instance().GetLifesCount();
        sound = PlayerPrefsX.GetBool("sound", true);
        activeBonuses = new List<bool>();
        // Six slots are created here and again in ClearBonuses; the two counts must match if
        // either changes.
        for (int i = 0; i < 6; i++)
        {
            activeBonuses.Add(false);
        }
    }

    public void reset()
    {
        currentCarrotCount = 0;
        currentGoldenCarrotCount = 0;
        isAnvilDestroyed = false;
        isDead = false;
        isHelicopterEvade = true;
        isSafeLanding = false;
        isDuckDead = false;
        baloonCount = 0;
        totalPoints = 0;
        stars = 0;
        xFactor = 1;
        protectPoints = 0;
        carrotCount = 0;
        xFactorChange = false;
        isHeliDead = false;
        xFactorBeen = false;
        challengeCarrots = 0;
        // isGoldenCarrotDestroyed and isCriticalLanding are not set here; they change only through
        // SetGoldenCarrotDestroyed and calculateStars.
        currentHealth = GameBussinesManager.Instance().GetLifesCount();
    }

    public void ClearBonuses()
    {
        activeBonuses.Clear();
        for (int i = 0; i < 6; i++)
        {
            activeBonuses.Add(false);
        }
    }

    public int getPoints()
    {
        // currentCarrotCount already holds multiplied values, so the total includes the
        // multiplier.
        return currentGoldenCarrotCount + currentCarrotCount;
    }

    /// <summary>
    /// Gives up to three stars: one for an intact golden carrot while alive, one for ending at full
    /// health, and one for a safe landing. It then checks the extra conditions of the current
    /// challenge level.
    /// </summary>
    public void calculateStars()
    {
        stars = 0;
        if (!isGoldenCarrotDestroyed && !isDead)
        {
            stars++;
        }
        if (currentHealth == GameBussinesManager.Instance().GetLifesCount())
        {
            stars++;
        }
        if (isSafeLanding)
        {
            stars++;
        }

        if (stars == 3)
        {
            if (challengeManager.GetCurrentLevel() == 0 || challengeManager.GetCurrentLevel() == 4)
            {
                challengeManager.SetCompleteChallengeCondition(2);
            }
        }

        if (challengeManager.GetCurrentLevel() == 1)
        {
            if (!isAnvilDestroyed && !isDead)
            {
                challengeManager.SetCompleteChallengeCondition(2);
            }
        }

        if (challengeManager.GetCurrentLevel() == 2)
        {
            if (
                (GameBussinesManager.Instance().challengesList.challenges[2].second_condition_value <= currentCarrotCount)
                && !isDead && !isGoldenCarrotDestroyed
                )
            {
                challengeManager.SetCompleteChallengeCondition(1);
            }

            if (
                (GameBussinesManager.Instance().challengesList.challenges[2].third_condition_value <= currentCarrotCount)
                && isDuckDead && isAnvilDestroyed
              )
            {
                challengeManager.SetCompleteChallengeCondition(2);
            }
        }

        if (challengeManager.GetCurrentLevel() == 3)
        {
            if (isCriticalLanding && !isDead)
            {
                challengeManager.SetCompleteChallengeCondition(0);
            }
            if (isHelicopterEvade && GameBussinesManager.Instance().currentPlace > 0 && !isDead)
            {
                challengeManager.SetCompleteChallengeCondition(2);
            }
            if (baloonCount == GameBussinesManager.Instance().challengesList.challenges[3].second_condition_value)
            {
                challengeManager.SetCompleteChallengeCondition(1);
            }
        }

        if (challengeManager.GetCurrentLevel() == 5)
        {
            if (isCriticalLanding && !isDead && xFactorBeen)
            {
                challengeManager.SetCompleteChallengeCondition(2);
            }
            if (!isAnvilDestroyed && !isDead && GameBussinesManager.Instance().currentPlace > 0)
            {
                challengeManager.SetCompleteChallengeCondition(1);
            }
            int goldencarrotsForLevel = UnityEngine.PlayerPrefs.GetInt("goldencarrotscount", 0);

            // Progress toward the golden-carrot goal as a whole percent; for example 3 stored of a
            // goal of 10 gives 30, and the int cast truncates 33.3 to 33.
            int value = (int)(((float)goldencarrotsForLevel / GameBussinesManager.Instance().challengesList.challenges[5].first_condition_value) * 100);
            ChallengeManager.Instance().SetPercentChallengeCondition(0, value);

            if (goldencarrotsForLevel >= GameBussinesManager.Instance().challengesList.challenges[5].first_condition_value)
            {
                challengeManager.SetCompleteChallengeCondition(0);
            }
        }
        // Cleared so that a later call does not count the same critical landing again.
        isCriticalLanding = false;
    }

    /// <summary>
    /// Also clears challengeCarrots, so the level-2 first condition must be met within one streak,
    /// while currentCarrotCount keeps its total.
    /// </summary>
    public void ResetXFactor()
    {
        xFactor = 1;
        carrotCount = 0;
        xFactorChange = false;
        challengeCarrots = 0;
    }


    private int carrotCount;

    public void IncreaseCarrot()
    {
        // The carrot is counted at the multiplier in force before this call's possible raise.
        currentCarrotCount += 1 * xFactor;
        challengeCarrots += 1 * xFactor;
        // Starting from carrotCount 0, the 5th call raises xFactor from 1 to 2. After that
        // carrotCount restarts at 1, so every 4th call raises it again. Because the check is <= 5,
        // xFactor can reach 6.
        if (carrotCount == 4)
        {
            if (xFactor <= 5)
            {
                xFactor++;
                xFactorChange = true;
            }

            // Set only when the multiplier reaches exactly 5, and reset or ResetXFactor clears it;
            // level 5 needs it for its critical-landing condition.
            if (xFactor == 5)
            {
                xFactorBeen = true;
            }

            carrotCount = 0;
        }
        carrotCount++;

        if (challengeManager.GetCurrentLevel() == 0 &&
           GameBussinesManager.Instance().challengesList.challenges[0].first_condition_value <= currentCarrotCount)
        {
            challengeManager.SetCompleteChallengeCondition(0);
        }

        if (challengeManager.GetCurrentLevel() == 2 &&
           GameBussinesManager.Instance().challengesList.challenges[2].first_condition_value <= challengeCarrots)
        {
            challengeManager.SetCompleteChallengeCondition(0);
        }

        // Level 4 also requires the current height to equal the configured
        // second_condition_value_next.
        if (challengeManager.GetCurrentLevel() == 4 &&
           GameBussinesManager.Instance().challengesList.challenges[4].second_condition_value <= currentCarrotCount
            && GameBussinesManager.Instance().challengesList.challenges[4].second_condition_value_next == GameBussinesManager.Instance().GetCurrentHeight()
            )
        {
            challengeManager.SetCompleteChallengeCondition(1);
        }
    }

    /// <summary>
    /// Shield points absorb hits first; with protectPoints 2, two hits use up the shield and the
    /// third lowers health.
    /// </summary>
    public void DecreaseHealth()
    {
        if (protectPoints == 0)
        {
            currentHealth--;
        }
        else
        {
            protectPoints--;
        }
    }

    /// <summary>
    /// No upper bound, so health can go above the starting life count, which also breaks the
    /// full-health star check.
    /// </summary>
    public void IncreaseHealth()
    {
        currentHealth++;
    }

    public int GetHealth()
    {
        return currentHealth;
    }

    public void SetHealth(int health)
    {
        currentHealth = health;
    }

    public void SetGoldenCarrotDestroyed(bool isDestroyed)
    {
        isGoldenCarrotDestroyed = isDestroyed;
    }

    private bool isGoldenCarrotDestroyed;

    private bool isStandHeight;

    /// <summary>
    /// Uses the shared instance's sound flag and the object's legacy audio component, which must be
    /// present.
    /// </summary>
    public static void PlaySound(UnityEngine.GameObject obj)
    {
        if (GameController.Instance().sound)
        {
            obj.audio.Play();
        }

    }
    /// <summary>
    /// Six flags filled by the constructor and ClearBonuses; the code shown does not say what each
    /// index means.
    /// </summary>
    public List<bool> activeBonuses;
}
