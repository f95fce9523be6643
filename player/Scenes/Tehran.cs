/*
 * Builds the Tehran scene as a root carrying a TehranEnvironment. That root is passed to
 * City.Build with the street lanes and 2, and then gets its cars, obstacles, people and
 * hitchhikers. Every obstacle, person and hitchhiker is built under the root's transform.
 */
using UnityEngine;

namespace Player
{
    /// <summary>
    /// The "Tehran" scene, loaded over the gameplay: a street of three lanes between two
    /// sidewalks, with its cars, obstacles, people and a hitchhiker.
    /// </summary>
    static class Tehran
    {
        [SceneBuilder("Tehran")]
        static void Build()
        {
            GameObject root = Player.Build.Go("Tehran");
            TehranEnvironment env = Player.Build.Add<TehranEnvironment>(root);
            City.Build(env, Environments.Tehran, City.StreetLanes(), 2);

            // Each car pairs a name with its CarType and a number. Only the minibus passes a
            // fourth argument.
            env.carPrefabs = new[]
            {
                City.CarPrefab("Peykan", CarType.Peykan, 3f),
                City.CarPrefab("Pride", CarType.Pride, 3.5f),
                City.CarPrefab("Minibus", CarType.Minibus, 2.5f, 2f),
            };

            // Only the trash can passes an extra value, 0.3.
            env.obstacles = new[]
            {
                City.Obstacle("Barrier", root.transform),
                City.Obstacle("Trash Can", root.transform, 0.3f),
                City.Obstacle("Pothole", root.transform),
            };

            // The people list mixes two passers-by, one thrower and a dog.
            env.people = new NPC[]
            {
                City.PasserBy("Man", NPCType.MardTehrani, root.transform),
                City.PasserBy("Woman", NPCType.ZanTehrani, root.transform),
                City.Thrower("Tough Guy", NPCType.JahelTehrani, root.transform),
                City.Dog("Dog", root.transform),
            };
            // The array holds a single hitchhiker.
            env.hitchhikers = new[] { City.Hitchhiker("Hitchhiker", NPCType.PiremardTehrani, root.transform) };
            env.hitchhikerChance = 0.1f;
        }
    }
}
