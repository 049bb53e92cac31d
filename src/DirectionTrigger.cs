using UnityEngine;

public class DirectionTrigger : MonoBehaviour
{
    [System.Serializable]
    public enum Direction
    {
        left,
        right
    }  
    //触发方向
    public Direction direction;
    //玩家触发器
    private void OnTriggerEnter(Collider other)
    {
        CharacterMovement temp = other.GetComponent<CharacterMovement>();
        if (temp != null)
        {
            // A runner facing exactly 90 degrees turns only at left triggers; any other heading
            // turns only at right ones.
            if (temp.transform.rotation.eulerAngles.y == 90f)
            {
                if (direction == Direction.left)
                {
                    temp.Turn();
                }
            }
            else
            {
                if (direction == Direction.right)
                {
                    temp.Turn();
                }
            }
        }
    }
}
