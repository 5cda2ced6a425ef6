/*
 * Defines an enemy type whose behaviour comes entirely from BasicEnemy.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Cars : BasicEnemy {

}
