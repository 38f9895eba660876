/*
 * Names a save-data bucket and registers it in the shared key-to-bucket map under AB_GROUP_KEY,
 * after whatever keys the base class adds.
 */
using System.Collections.Generic;

public class BucketABSettings : BucketBase
{
    private const string BUCKET_KEY = "BUCKET_AB_GAME_SETTINGS";

    public const string AB_GROUP_KEY = "";
    public const string FTUE_AB_GROUP_KEY = "FTUE_AB";

    public override string GetBucketKey()
    {
        return BUCKET_KEY;
    }

    public override void AddKeys(Dictionary<string, BucketBase> keyBucketDict)
    {
        base.AddKeys(keyBucketDict);

        keyBucketDict.Add(AB_GROUP_KEY, this);
    }
}
