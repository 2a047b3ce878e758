/*
 * Runs a menu backdrop: a coroutine started once loops forever, spawning an enemy at a random
 * point in a rectangle, then waiting a random time within spawnRate. On every second pass, first
 * pass included, it reverses each saw joint's motor. The editor outlines the spawn rectangle in
 * red.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MainMenuWorldHandler : MonoBehaviour
{
    public Transform enemyPrefab;
    /// <summary>
    /// Packs the rectangle as x = min X, y = max X, z = min Y, w = max Y, and the gizmo uses the
    /// same order.
    /// </summary>
    public Vector4 minMaxXYSpawnArea;
    public Vector3 enemySpawnOffset;

    public Vector2 spawnRate;

    public Coroutine spawnCoroutine;

    public HingeJoint[] circularSaws;
    private int circularSawCounter;

    // Start is called before the first frame update
    void Start()
    {
        spawnCoroutine = StartCoroutine(spawn());
    }

    public void SpawnEnemy()
    {
        //define a random spot inside the min/max XY spawn area
        Vector3 spawnPosition = new Vector3(UnityEngine.Random.Range(minMaxXYSpawnArea.x, minMaxXYSpawnArea.y), UnityEngine.Random.Range(minMaxXYSpawnArea.z, minMaxXYSpawnArea.w), 0f) + enemySpawnOffset;

        //spawn an enemy and define enemy spawn location
        Instantiate(enemyPrefab, spawnPosition, Quaternion.identity);
    }

    IEnumerator spawn()
    {
        while (true)
        {
            // The counter starts at 0, so the saws flip on passes 0, 2, 4 and so on, and each
            // direction lasts two waits.
            if (circularSawCounter % 2 == 0)
            {
                for (int i=0; i<circularSaws.Length; i++)
                {
                    JointMotor motor = circularSaws[i].motor;
                    motor.targetVelocity *= -1f;
                    // JointMotor is a struct, so the changed copy must be assigned back to take
                    // effect.
                    circularSaws[i].motor = motor;
                }
            }

            SpawnEnemy();
            yield return new WaitForSeconds(UnityEngine.Random.Range(spawnRate.x, spawnRate.y));
            circularSawCounter++;
        }
        
    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawLine(new Vector3(minMaxXYSpawnArea.x, minMaxXYSpawnArea.z, 0f), new Vector3(minMaxXYSpawnArea.y, minMaxXYSpawnArea.z, 0f));
        Gizmos.DrawLine(new Vector3(minMaxXYSpawnArea.y, minMaxXYSpawnArea.z, 0f), new Vector3(minMaxXYSpawnArea.y, minMaxXYSpawnArea.w, 0f));
        Gizmos.DrawLine(new Vector3(minMaxXYSpawnArea.y, minMaxXYSpawnArea.w, 0f), new Vector3(minMaxXYSpawnArea.x, minMaxXYSpawnArea.w, 0f));
        Gizmos.DrawLine(new Vector3(minMaxXYSpawnArea.x, minMaxXYSpawnArea.w, 0f), new Vector3(minMaxXYSpawnArea.x, minMaxXYSpawnArea.z, 0f));
    }
}
