/*
 * Assigns the player to one of four weighted test groups once and keeps that choice across
 * sessions. Init builds the group list and then calls PickABGroup. PickABGroup either draws a
 * fresh group and saves its name under BucketABSettings.AB_GROUP_KEY, or reloads the saved name
 * and matches it back to a group. Each group also carries a default player model ID, which
 * GetDefaultPlayerModelID returns for the chosen group. Both getters read m_currentGroup, so they
 * rely on Init having run first.
 */
using System.Collections.Generic;
using Core.Utils;
using UnityEngine;

/// <summary>
/// Systems added for A/B testing.
/// </summary>
public class ABGameSettings : MonoSingleton<ABGameSettings>
{
    public const string AB_TEST_CLIENT_NAME = "DEFAULT_ID";

    private const string GROUP_A_NAME = "A";
    private const string GROUP_B_NAME = "B";
    private const string GROUP_C_NAME = "C";
    private const string GROUP_D_NAME = "D";

    private class Group
    {
        public string m_name;
        public int m_weight;

        public Group(string name, int weight)
        {
            m_name = name;
            m_weight = weight;
        }
    }

    private class PlankGroup : Group
    {
        public string defaultCharacterID;

        public PlankGroup(string name, int weight, string ID) : base(name, weight)
        {
            defaultCharacterID = ID;
        }
    }

    /// <summary>
    /// Built in Init; list order matters only for the draw, because weights are summed in this
    /// order.
    /// </summary>
    private List<Group> m_groups;
    private Group m_currentGroup;

    protected override void Init()
    {
        m_groups = new List<Group>();
        // Weights are relative: a group's chance is its weight divided by the sum, so four groups
        // of 25 give 25 percent each.
        m_groups.Add(new PlankGroup(GROUP_A_NAME, 25, "player_model_worker"));
        m_groups.Add(new PlankGroup(GROUP_B_NAME, 25, "player_model_panda"));
        m_groups.Add(new PlankGroup(GROUP_C_NAME, 25, "player_model_duck"));
        m_groups.Add(new PlankGroup(GROUP_D_NAME, 25, "player_model_kid"));

        PickABGroup();
    }

    private void PickABGroup()
    {
        if (!HasAlreadyBeenGivenAGroup())
        {
            int totalWeight = 0;
            for (int i = 0; i < m_groups.Count; ++i)
            {
                totalWeight += m_groups[i].m_weight;
            }

            // The int overload returns 0 to totalWeight - 1, and adding one shifts the roll to
            // 1..totalWeight so the <= test lands in exactly one slot. Example: a roll of 60
            // becomes 61; the running sums are 25, 50 and 75, and 75 is the first that is not
            // below 61, so group C is chosen.
            int randomWeighting = Random.Range(0, totalWeight);
            randomWeighting += 1;

            totalWeight = 0;
            for (int i = 0; i < m_groups.Count; ++i)
            {
                totalWeight += m_groups[i].m_weight;
                if (randomWeighting <= totalWeight)
                {
                    m_currentGroup = m_groups[i];
                    break;
                }
            }

            // Saving right after the draw makes the next launch take the LoadData branch instead
            // of drawing again.
            SaveData();
        }
        else
        {
            LoadData();
        }
    }

    private void LoadData()
    {
        string savedGroup = SaveDataManager.GetString(BucketABSettings.AB_GROUP_KEY);
        bool isEmpty = string.IsNullOrEmpty(savedGroup);

        if (!isEmpty)
        {
            // The loop does not break, so with duplicate names the last match wins; a name that
            // matches no group leaves m_currentGroup unchanged.
            for (int i = 0; i < m_groups.Count; ++i)
            {
                if (m_groups[i].m_name == savedGroup)
                {
                    m_currentGroup = m_groups[i];
                }
            }
        }
    }

    private void SaveData()
    {
        SaveDataManager.SetString(BucketABSettings.AB_GROUP_KEY, m_currentGroup.m_name);
    }

    private bool HasAlreadyBeenGivenAGroup()
    {
        string savedGroup = SaveDataManager.GetString(BucketABSettings.AB_GROUP_KEY);
        bool empty = string.IsNullOrEmpty(savedGroup);

        return !empty;
    }

    public string GetCurrentGroupID()
    {
        return m_currentGroup.m_name;
    }

    public string GetDefaultPlayerModelID()
    {
        // Every group built in Init is a PlankGroup, so this cast succeeds whenever a group has
        // been set.
        PlankGroup plankGroup = m_currentGroup as PlankGroup;
        if (plankGroup != null)
        {
            return plankGroup.defaultCharacterID;
        }

        return "something";
    }
}
