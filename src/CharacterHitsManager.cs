/*
 * Applies damage to the current enemy. Once its life falls below zero, it throws the enemy's
 * graphics and gun off with physics impulses and schedules the enemy for destruction after five
 * seconds. Hits on a boss also spawn a floating damage number.
 */
using UnityEngine;

public class CharacterHitsManager : MonoBehaviour
{
    public static CharacterHitsManager instance;
    public GameObject damageTextEffect;

    void Awake()
    {
        instance = this;
    }

    public void KillCharacter(Character character)
    {
        Rigidbody characterRigid = character.Graphics.AddComponent<Rigidbody>();

        Vector3 force = Vector3.up * 5;
        // Integer Random.Range excludes its upper bound, so the sideways push is a whole number
        // from -3 to 2.
        force.x = Random.Range(-3, 3);
        characterRigid.AddForce(force, ForceMode.Impulse);
        characterRigid.AddTorque(Vector3.forward * 20, ForceMode.Impulse);

        GameObject gun = character.GunGraphics;
        Rigidbody2D gunRigid = gun.AddComponent<Rigidbody2D>();
        force = Vector2.up;
        force.x = Random.Range(-2, 2);
        gunRigid.AddForce(force, ForceMode2D.Impulse);
        gunRigid.AddTorque(Random.Range(-3, 3), ForceMode2D.Impulse);

        Destroy(Character.enemy.gameObject, 5.0f);
    }

    public void DamageEnemy(int damage)
    {
        if (Character.enemy.isDead())
            return;

        Character.enemy.life -= damage;

        if (Character.enemy.isBoss)
        {
            Instantiate(damageTextEffect, Character.enemy.transform.position, Quaternion.identity);
            // Instantiate runs the new effect's Awake, so DamageText.instance already points at
            // the label just spawned.
            DamageText.instance.SetText(damage.ToString());
        }

        if (Character.enemy.life < 0)
        {
            KillCharacter(Character.enemy);
            Character.enemy.RemoveTagsFromPieces();
        }
    }
}
