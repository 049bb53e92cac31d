/*
 * Slides a newly started non-player character in from the screen edge on its side, using one of
 * three randomly chosen variants. Player characters keep their position.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CharactersSpawnEffect : MonoBehaviour
{
    Character currentChar;
    private void Awake()
    {
        currentChar = GetComponent<Character>();
    }
    private void Start()
    {
        StartCoroutine(SpawnEffect());
    }

    IEnumerator SpawnEffect()
    {
        // Gives 0, 1 or 2: 0 keeps the 0.35 s slide, 1 doubles it, and 2 starts one unit higher.
        int spawnEffect = Random.Range(0, 3);
        if (!currentChar.isPlayer)
        {
            Vector3 targetPos = transform.position;
            // A character left of x = 0 enters from x = -5, otherwise from x = 5.
            bool leftRight = transform.position.x < 0.0f;
            Vector3 spawnPos = transform.position;
            if (leftRight)
                spawnPos.x = -5.0f;
            else
                spawnPos.x = 5.0f;

            float lerper = 0.0f;
            float lerperTime = 0.35f;

            switch (spawnEffect)
            {
                case 1:
                    lerperTime *= 2.0f;
                    break;
                case 2:
                    spawnPos.y += 1.0f;
                    break;
                default:
                    break;
            }

            while (lerper <= 1.0f)
            {
                lerper += Time.deltaTime / lerperTime;
                // Lerp clamps its factor, so the last step lands exactly on the target even when
                // lerper overshoots 1.
                transform.position = Vector3.Lerp(spawnPos, targetPos, lerper);
                yield return new WaitForEndOfFrame();
            }
        }

        yield return null;
    }
}
