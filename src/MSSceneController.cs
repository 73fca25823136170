/*
 * Adds nothing to MSBehaviour; each scene controller derives from it.
 */
using UnityEngine;

public class MSSceneController : MSBehaviour
{

}
