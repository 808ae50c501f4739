/*
 * Update counts down a timer, and each time it expires it calls SpawnCube, which places, scales,
 * pushes and records a prefab cube. When the list grows past the cap, RemoveCube destroys the
 * oldest entry, so no more than 48 cubes stay alive.
 */
using System.Collections.Generic;
using UnityEngine;

public class SurroundCaptureDemo : MonoBehaviour
{
    public Transform _spawnPoint;
    public GameObject _cubePrefab;

    //Maximum number of cubes existing at a time
    const int MaxCubes = 48;
    const float SpawnTime = 0.25f; //Spawn a cube every X seconds
    /// <summary>
    /// Starting at SpawnTime delays the first cube by 0.25 seconds instead of spawning on the first
    /// frame.
    /// </summary>
    float _timer = SpawnTime;

    List<GameObject> _cubes = new List<GameObject>(32);

    void Update()
    {
        _timer -= Time.deltaTime;
        if (_timer <= 0)
        {
            // Resetting rather than adding drops any overshoot, so a long frame still spawns only
            // one cube.
            _timer = SpawnTime;
			
            SpawnCube();
            // The check runs after spawning, so the count briefly reaches 49 before dropping back
            // to 48.
            if (_cubes.Count > MaxCubes)
                RemoveCube();
        }
    }

    void SpawnCube()
    {
        //Set the cube to a random rotation
        var rot = Quaternion.Euler(Random.Range(-180f, 180f), Random.Range(-180f, 180f), Random.Range(-180f, 180f));

        //Random size of the cube
        var size = Random.Range(0.1f, 0.6f);

        //Spawn cube at the spawn point
        var cube = Instantiate(_cubePrefab, _spawnPoint.position, rot);

        // The prefab must carry a Rigidbody for the force call below.
        var trans = cube.GetComponent<Transform>();

        //Add physics explosion force
        var rb = cube.GetComponent<Rigidbody>();
        rb.AddExplosionForce(10.0f, _spawnPoint.position, 5.0f, 0.0f, ForceMode.Impulse);
        // X and Z are twice Y: a size of 0.3 gives a 0.6 × 0.3 × 0.6 cube.
        trans.localScale = new Vector3(size * 2, size, size * 2);

        //Parent the cube to the spawn point
        trans.SetParent(_spawnPoint);

        _cubes.Add(cube);
    }

    void RemoveCube()
    {
        // Cubes are appended in spawn order, so index 0 is always the oldest.
        var cube = _cubes[0];
        _cubes.RemoveAt(0);

        Destroy(cube);
    }
}
