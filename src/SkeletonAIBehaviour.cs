using UnityEngine;

/// <summary>
/// A skeleton's link to the Level: it registers and hands the gameplay messages on to its AI
/// parts as every enemy does.
/// </summary>
public class SkeletonAIBehaviour : EnemyAIBehaviour
{
}
