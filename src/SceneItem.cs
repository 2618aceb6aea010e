/*
 * Inherits ObjectBase unchanged: scrolls down and is destroyed with the run.
 */
using UnityEngine;

public class SceneItem : ObjectBase
{
}
