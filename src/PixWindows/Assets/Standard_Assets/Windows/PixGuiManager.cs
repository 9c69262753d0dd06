/*
 * Declares an empty MonoBehaviour in the PixGUI namespace with no fields or behavior.
 */
using UnityEngine;

namespace PixGUI
{
    public class PixGuiManager : MonoBehaviour
    {


    }
}
