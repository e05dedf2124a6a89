// The weapons' prefabs a stage loads beyond the stage's own: the guns with their spent shells, the
// launchers and hand grenades with the rounds they fire or throw, the blasts, and the air strike's
// bomb. Art stays blank.
using UnityEngine;

public static partial class Scenes
{
	const string EffectPath = "Prefab/particles/WeaponEffect/";

	static partial void RegisterWeapons()
	{
		for (int tab = 0; tab < 2; tab++)
			for (int i = 0; i < LevelData.ItemFullData[tab].Length; i++)
			{
				string gun = LevelData.getItemDataPrefabName(tab, i);
				// Shot kind 4 fires a rocket, which only a thrown weapon's script launches.
				if (System.Convert.ToInt32(LevelData.Weapons_Data_List[tab][i][2]) == 4)
					EngineHost.RegisterResource("prefab/weapons/" + gun, () => Launcher(gun));
				else
					EngineHost.RegisterResource("prefab/weapons/" + gun, () => Gun(gun));
			}
		for (int i = 0; i < LevelData.ItemFullData[2].Length; i++)
		{
			string name = LevelData.getItemDataPrefabName(2, i);
			EngineHost.RegisterResource("prefab/weapons/" + name, () => HandGrenade(name));
		}
		foreach (string low in new[] { "", "_low" })
		{
			EngineHost.RegisterResource(EffectPath + "explosion_grenade" + low, () => Blast("explosion_grenade", BOOMKIND.Normal, 3.5f));
			EngineHost.RegisterResource(EffectPath + "explosion_flash" + low, () => Blast("explosion_flash", BOOMKIND.Flash, 3.5f));
			// GameControl drops the air strike's bomb 15 units behind itself, so its blast reaches the whole field.
			EngineHost.RegisterResource(EffectPath + "explosion_bomb" + low, () => Blast("explosion_bomb", BOOMKIND.BigBomb, 30f));
		}
		EngineHost.RegisterResource(LevelData.BigBomb_Prefab, BigBomb);
	}

	/// <summary>A gun of the shop, as the stage builds it, that ejects a shell at each shot.</summary>
	static GameObject Gun(string name)
	{
		var go = Weapon(name);
		var shell = Obj("shell", null);
		shell.layer = Layer("Weapon");
		shell.AddComponent<Rigidbody>();
		Box(shell, Vector3.zero, new Vector3(0.02f, 0.02f, 0.05f));
		go.GetComponent<ModelWeapon>().goShell = shell;
		return go;
	}

	/// <summary>A hand grenade: the thrower holds it, and throws (or lobs, for an enemy) a live copy.</summary>
	static GameObject HandGrenade(string name)
	{
		var go = Weapon(name);
		go.GetComponent<ModelWeaponGrenade>().outGrenadeObject = Round(name, name.Contains("flash") ? BOOMKIND.Flash : BOOMKIND.Normal);
		return go;
	}

	/// <summary>A grenade launcher: a thrown weapon (built as the first hand grenade is) whose rounds leave its muzzle as rockets.</summary>
	static GameObject Launcher(string name)
	{
		var go = Weapon(LevelData.getItemDataPrefabName(2, 0));
		go.name = name;
		var weapon = go.GetComponent<ModelWeaponGrenade>();
		// The muzzle is ahead of the holder's body, so the round does not burst on it.
		weapon.dummyGunFire = Obj("Muzzle", go).transform;
		weapon.dummyGunFire.localPosition = new Vector3(0f, 0f, 0.5f);
		weapon.outGrenadeObject = Round(name, BOOMKIND.Normal);
		return go;
	}

	/// <summary>A live round: its root carries the enemies' lob, its child the body that flies and bursts.</summary>
	static GameObject Round(string name, BOOMKIND kind)
	{
		var round = Obj("grenade_" + name.Substring(name.IndexOf('_') + 1), null);
		round.AddComponent<Bomb>();
		var live = Obj("Grenade", round);
		live.layer = round.layer = Layer("StageWeapon");
		live.AddComponent<Rigidbody>();
		live.AddComponent<SphereCollider>().radius = 0.1f;
		live.AddComponent<Grenade_Remover>().boomKind = kind;
		return round;
	}

	/// <summary>A blast: what lies in its radius on the layers it reaches is hurt, stunned, set off or picked up.</summary>
	static GameObject Blast(string name, BOOMKIND kind, float radius)
	{
		var boom = Obj(name, null).AddComponent<Boom_Remover>();
		boom.boomKind = kind;
		boom.radius = radius;
		foreach (string layer in new[] { "Player", "Enemy", "Hostage", "Item", "StageWeapon", "PlayerWeapon", "RangeTarget" })
			boom.layerMask.value |= 1 << Layer(layer);
		return boom.gameObject;
	}

	/// <summary>The air strike's bomb: it falls where GameControl drops it and bursts on what it meets.</summary>
	static GameObject BigBomb()
	{
		var bomb = Obj("item_bigbomb", null);
		bomb.layer = Layer("StageWeapon");
		bomb.AddComponent<Rigidbody>();
		bomb.AddComponent<SphereCollider>().radius = 0.3f;
		var remover = bomb.AddComponent<Grenade_Remover>();
		remover.boomKind = BOOMKIND.BigBomb;
		remover.isRocket = true;
		return bomb;
	}
}
