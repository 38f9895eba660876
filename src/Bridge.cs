/*
 * Declares an empty component that adds no members beyond BaseBehaviour.
 */
using UnityEngine;
using Core.Utils;

public class Bridge : BaseBehaviour
{
}
