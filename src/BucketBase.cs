using System.Collections.Generic;

/// <summary>
/// A group of save keys that SaveDataManager stores together, under the bucket's own key.
/// </summary>
public abstract class BucketBase
{
    public abstract string GetBucketKey();

    /// <summary>
    /// Each bucket adds the keys it owns, mapped to itself; the base owns none.
    /// </summary>
    public virtual void AddKeys(Dictionary<string, BucketBase> keyBucketDict)
    {
    }
}
