// Plain stand-ins for two asset-store scripts the game uses: the on-screen joystick, whose stick
// the host sets, and the effects demo's translate script, of which only enabled is used.
using UnityEngine;

public class Joystick : MonoBehaviour
{
    public float Horizontal;
    public float Vertical;
}

public class FixedJoystick : Joystick { }

public class CFX_Demo_Translate : MonoBehaviour { }
