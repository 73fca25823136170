/*
 * Adds no members: Escape with no panels open quits the application.
 */
using UnityEngine;

public class MainSceneUIController : MSUIController
{

}
