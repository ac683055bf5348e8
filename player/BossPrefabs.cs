// The bosses' prefabs: the body (the collider the main HP is hit through, and its homing target), the parts in the order
// the boss's code counts them, the shots of the body and the parts, and the model: the animator with the clips and the
// events the attacks run on, beside the boss's attack state machine. The boss idles about 4 units above the middle.
using UnityEngine;

namespace GalaxyAttack.Player
{
    public static partial class Prefabs
    {
        static void Boss(Boss p_Boss)
        {
            if (p_Boss.m_Boss_Parts.Length > 0) return;
            p_Boss.m_TexArr = Textures(p_Boss.name, 2);
            Body(p_Boss, p_Boss is Scorpion ? 4f : 3f, 2f);
            Aphrodite aphrodite = p_Boss as Aphrodite;
            Scorpion scorpion = p_Boss as Scorpion;
            Skull skull = p_Boss as Skull;
            if (aphrodite != null) Aphrodite(aphrodite);
            if (scorpion != null) Scorpion(scorpion);
            if (skull != null) Skull(skull);
        }

        // Two shotguns beside the body, two machine guns and the laser under it; in close combat the body rams the ship
        // and fires its spread.
        static void Aphrodite(Aphrodite p_Boss)
        {
            p_Boss.m_BossType = global::Boss.BossType.MiddleBoss;
            p_Boss.m_BossNormalPlayListArr.AddRange(new[] { global::Aphrodite.BossState.Circle, global::Aphrodite.BossState.Side, global::Aphrodite.BossState.Laser, global::Aphrodite.BossState.Mobius });
            p_Boss.m_BossHardPlayListArr.AddRange(new[] { global::Aphrodite.BossState.BodyCheck, global::Aphrodite.BossState.BodyShot });
            p_Boss.m_BodyCheckTimer = new[] { 0.5f, 1f, 0.5f, 1f };
            Shots(p_Boss.m_BodyShotCtrl, 0.5f, Nway(p_Boss.m_BodyShotCtrl.gameObject, 5, 25f), Nway(p_Boss.m_BodyShotCtrl.gameObject, 4, 25f));
            Boss_Parts_Bullet[] guns = new Boss_Parts_Bullet[4];
            for (int i = 0; i < 4; i++)
            {
                bool shotgun = i < 2;
                guns[i] = Part<Boss_Parts_Bullet>(p_Boss, i, (i % 2 == 0 ? -1f : 1f) * (shotgun ? 1.9f : 0.9f), shotgun ? -0.2f : -1f);
                GameObject gun = guns[i].gameObject;
                guns[i].m_ShotCtrl = gun.AddComponent<UbhShotCtrl>();
                if (shotgun) Shots(guns[i].m_ShotCtrl, 0.1f, Nway(gun, 5, 15f));
                else Shots(guns[i].m_ShotCtrl, 0.4f, Aimed(gun), Aimed(gun), Aimed(gun), Aimed(gun));
            }
            Boss_Parts_Laser laser = Part<Boss_Parts_Laser>(p_Boss, 4, 0f, -1f);
            laser.m_LaserObj = Collider(Point(laser.gameObject, "Laser", 0f, 0f).gameObject, 1f, 16f).gameObject;
            laser.m_LaserObj.GetComponent<BoxCollider>().center = new Vector3(0f, -8f, 0f);
            laser.m_LaserObj.tag = "EnemyLaser";
            ParticleSystem.MainModule beam = laser.m_LaserObj.AddComponent<ParticleSystem>().main;
            beam.duration = 2f;
            p_Boss.m_Boss_Parts = new Boss_Parts[] { guns[0], guns[1], guns[2], guns[3], laser };
            Model<AphroditeAState>(p_Boss, ref p_Boss.m_BossAttackState,
                new AnimationClip("Idle", 1f), Clip("Gun_Shoot", 1f, "AttackManualShotList", 0.3f, (int)AphroditeAState.AttackState.AttackReady),
                Clip("Laze_On", 1f, "ChangeState", 1f, (int)AphroditeAState.AttackState.AttackLaser), new AnimationClip("Laze_Off", 0.5f),
                new AnimationClip("Rotate90", 0.5f), new AnimationClip("RotateReturn", 0.5f));
        }

        // Two arms that break off; a guard plate in front of the body's middle.
        static void Scorpion(Scorpion p_Boss)
        {
            p_Boss.m_BossType = global::Boss.BossType.MiddleBoss;
            Shots(p_Boss.m_BodyShotCtrl, 0.6f, Nway(p_Boss.m_BodyShotCtrl.gameObject, 5, 20f), Aimed(p_Boss.m_BodyShotCtrl.gameObject));
            p_Boss.m_DestroyObjects = new[] { Point(p_Boss.gameObject, "Broken0", -1f, 0f).gameObject, Point(p_Boss.gameObject, "Broken1", 1f, 0f).gameObject };
            Boss_Parts_Destroy[] arms = new Boss_Parts_Destroy[2];
            for (int i = 0; i < 2; i++)
            {
                arms[i] = Part<Boss_Parts_Destroy>(p_Boss, i, i == 0 ? 1.6f : -1.6f, -1.2f);
                GameObject arm = arms[i].gameObject;
                arms[i].m_ShotCtrlArr = new[] { Shots(arm.AddComponent<UbhShotCtrl>(), 0.2f, Nway(arm, 3, 20f)), Shots(arm.AddComponent<UbhShotCtrl>(), 0.3f, Aimed(arm), Aimed(arm)) };
                arms[i].m_DestroyObject = new[] { Point(arm, "Claw", 0f, -0.3f).gameObject };
            }
            Collider(Point(p_Boss.gameObject, "Guard", 0f, -0.8f).gameObject, 1.2f, 0.6f).gameObject.AddComponent<Boss_Parts_Dummy>();
            p_Boss.m_Boss_Parts = new Boss_Parts[] { arms[0], arms[1] };
            ScorpionAState attack = Model<ScorpionAState>(p_Boss, ref p_Boss.m_BossAttackState,
                new AnimationClip("Idle", 1f), Clip("Attack01", 1.2f, "AttackRightArm", 0.5f, 0), Clip("Attack02", 1.2f, "AttackLeftArm", 0.5f, 0),
                Clip("Attack03", 1.5f, "PlayShotCtrl", 0.6f, 1));
            attack.m_BossNormalPlayListArr = new[] { ScorpionAState.AttackState.Attack01, ScorpionAState.AttackState.Attack02, ScorpionAState.AttackState.Attack03 };
            attack.m_AnimationStrArr = new[] { "Idle", "Attack01", "Attack02", "Attack03" };
        }

        // Two gun pods that each fire a burst and a missile spread.
        static void Skull(Skull p_Boss)
        {
            p_Boss.m_BossType = global::Boss.BossType.MainBoss;
            Shots(p_Boss.m_BodyShotCtrl, 0.5f, Nway(p_Boss.m_BodyShotCtrl.gameObject, 7, 15f), Nway(p_Boss.m_BodyShotCtrl.gameObject, 6, 15f));
            Boss_Parts_Group[] pods = new Boss_Parts_Group[2];
            for (int i = 0; i < 2; i++)
            {
                pods[i] = Part<Boss_Parts_Group>(p_Boss, i, i == 0 ? -1.2f : 1.2f, -1.1f);
                GameObject pod = pods[i].gameObject;
                pods[i].m_ShotCtrlArr = new[] { Shots(pod.AddComponent<UbhShotCtrl>(), 0.2f, Aimed(pod), Aimed(pod), Aimed(pod)), Shots(pod.AddComponent<UbhShotCtrl>(), 0.1f, Nway(pod, 4, 30f)) };
            }
            p_Boss.m_Boss_Parts = new Boss_Parts[] { pods[0], pods[1] };
            SkullAState attack = Model<SkullAState>(p_Boss, ref p_Boss.m_BossAttackState,
                new AnimationClip("Idle", 1f), Clip("Attack_GunShot", 1f, "PlayShotCtrl", 0.4f, 0), Clip("Attack_Missile", 1.5f, "PlayShotCtrl", 0.5f, 0));
            attack.m_BossNormalPlayListArr = new[] { SkullAState.AttackState.AttackGunShot, SkullAState.AttackState.AttackMissile };
            attack.m_AnimationStrArr = new[] { "Idle", "Attack_GunShot", "Attack_Missile" };
        }

        static void Body(Boss p_Boss, float p_Width, float p_Height)
        {
            GameObject body = Collider(Point(p_Boss.gameObject, "Body", 0f, 0.5f).gameObject, p_Width, p_Height).gameObject;
            body.tag = "BossBody";
            body.AddComponent<Boss_Body_Collision>().m_Boss = p_Boss;
            Target(body, global::Boss.BossDamegeState.MAINBODY);
        }

        static T Part<T>(Boss p_Boss, int p_Index, float p_X, float p_Y) where T : Boss_Parts
        {
            GameObject part = Collider(Point(p_Boss.gameObject, "Parts" + p_Index, p_X, p_Y).gameObject, 0.8f, 0.8f).gameObject;
            part.tag = "BossParts";
            T script = part.AddComponent<T>();
            script.m_PartsTexArr = Textures(part.name, 2);
            script.m_Renderer = Point(part, "Renderer", 0f, 0f).gameObject.AddComponent<MeshRenderer>();
            script.m_PartsDestroyEffect = Point(part, "DestroyEffect", 0f, 0f).gameObject;
            Target(part, global::Boss.BossDamegeState.PARTS);
            return script;
        }

        static void Target(GameObject p_Owner, Boss.BossDamegeState p_State)
        {
            Point(p_Owner, "BossTarget", 0f, 0f).gameObject.AddComponent<BossTarget>().m_TargetState = p_State;
        }

        // The model the boss's animator plays, carrying the attack state machine the animation events call.
        static T Model<T>(Boss p_Boss, ref BossAttackState p_Field, params AnimationClip[] p_Clips) where T : BossAttackState
        {
            Clear(p_Boss.gameObject, ref p_Field);
            GameObject model = Point(p_Boss.gameObject, "Model", 0f, 0f).gameObject;
            model.AddComponent<Animator>().runtimeAnimatorController = new RuntimeAnimatorController(p_Clips);
            T state = model.AddComponent<T>();
            p_Field = state;
            return state;
        }

        static AnimationClip Clip(string p_Name, float p_Length, string p_Function, float p_Time, int p_Int)
        {
            AnimationClip clip = new AnimationClip(p_Name, p_Length);
            clip.AddEvent(new AnimationEvent { time = p_Time, functionName = p_Function, intParameter = p_Int });
            return clip;
        }

        static Texture2D[] Textures(string p_Name, int p_Count)
        {
            Texture2D[] textures = new Texture2D[p_Count];
            for (int i = 0; i < p_Count; i++) textures[i] = new Texture2D(256, 256) { name = p_Name + "_" + i };
            return textures;
        }

        static UbhShotCtrl Shots(UbhShotCtrl p_Ctrl, float p_Delay, params UbhBaseShot[] p_Shots)
        {
            foreach (UbhBaseShot shot in p_Shots) p_Ctrl._ShotList.Add(new UbhShotCtrl.ShotInfo { _ShotObj = shot, _AfterDelay = p_Delay });
            return p_Ctrl;
        }

        // A spread straight down.
        static UbhBaseShot Nway(GameObject p_Owner, int p_Count, float p_Between)
        {
            UbhNwayShot shot = EnemyShot<UbhNwayShot>(p_Owner);
            shot._BulletNum = p_Count;
            shot._BetweenAngle = p_Between;
            return shot;
        }

        // A bullet at the ship.
        static UbhBaseShot Aimed(GameObject p_Owner)
        {
            UbhLinearLockOnShot shot = EnemyShot<UbhLinearLockOnShot>(p_Owner);
            shot._BulletNum = 1;
            return shot;
        }

        static T EnemyShot<T>(GameObject p_Owner) where T : UbhBaseShot
        {
            T shot = Point(p_Owner, typeof(T).Name, 0f, 0f).gameObject.AddComponent<T>();
            shot._BulletPrefab = Resources.Load<GameObject>(SceneBuilders.BulletPath + SceneBuilders.EnemyBullet);
            shot._BulletSpeed = 5f;
            shot._IsPlaySound = false;
            shot.m_Power = 1;
            return shot;
        }
    }
}
