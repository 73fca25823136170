/*
 * Adds no members, so only the inherited MSBehaviour lifecycle runs.
 */
using UnityEngine;

public class LoadingSceneController : MSSceneController
{

}
