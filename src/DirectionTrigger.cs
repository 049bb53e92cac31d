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
        CharacterMovement runner = other.GetComponent<CharacterMovement>();
        if (runner != null)
        {
            // A runner facing 90 degrees (within a degree, as the angle reads back with rounding
            // error) turns only at left triggers; any other heading turns only at right ones.
            if (Mathf.Abs(runner.transform.rotation.eulerAngles.y - 90f) < 1f)
            {
                if (direction == Direction.left)
                {
                    runner.Turn();
                }
            }
            else
            {
                if (direction == Direction.right)
                {
                    runner.Turn();
                }
            }
        }
    }
}
