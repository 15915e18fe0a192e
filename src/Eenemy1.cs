/*
 * Enemy type that adds nothing to TdEnemy's behavior.
 */
using UnityEngine;

public class Eenemy1 : TdEnemy {
}
