/*
 * Empty component with no members; attaching it adds no behaviour.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Menu : MonoBehaviour
{
   
}
