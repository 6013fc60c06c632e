/// <summary>
/// Kinds that a Spawn's ObjectToSpawn takes; rock is last, with value 14.
/// </summary>
public enum SpawnObjects { enemy, trap, loot, animal, civilian, banker, piano, box, cactus, tnt, toilet, well, goldChest, goldNugget, rock }
