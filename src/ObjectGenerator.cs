/*
 * Spawns the content of a descent as this object moves along z from a negative start height toward
 * zero: carrot patterns, golden carrots, anvils, ducks, rockets and helicopters, plus once-only
 * homing missiles, flocks and UFOs in place 2. Start sets the spawn cursors, applies active
 * bonuses, places a magnet, box or portal depending on the place, and fills the object pools. Each
 * Update picks a pattern for the current place and height band, then calls the generators. Each
 * generator compares this object's z with its own cursor, takes an object from a pool when the
 * cursor is reached, and moves that cursor toward zero.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectGenerator : MonoBehaviour {
    /// <summary>
    /// Spacing along z between golden carrots, set from bonus 0 in initBonuses.
    /// </summary>
    int distanceGoldenCarrots;

    public GameObject anvil;

    public GameObject rocket;

    public GameObject duck;

    public GameObject magneet;

    public GameObject helicopter;

    public GameObject baloon;

    public GameObject homingMissile;

    public GameObject box;

    public GameObject flock;

    public GameObject portal;

    public GameObject ufo;

    public GameObject myObjects;

    public GameObject goldenCarrot;

    public GameObject carrotGroup1;

    public GameObject carrotGroup2;

    public List<GameObject> carrotSticks;

    public GameObject LemniscateGroup;
    /// <summary>
    /// Each start field is a z cursor: the next object of that kind is placed there, and then the
    /// cursor is pushed further toward zero.
    /// </summary>
    private float startCarrot;
    private float startHelicopter;

    private float startGoldenCarrot;

    private float startAnvil;

    private float startRocket;

    private float startDuck;
    /// <summary>
    /// Phase angle in radians shared by the spiral, double spiral and chaos patterns, so a change
    /// of pattern continues from the same angle.
    /// </summary>
    private float angle;

    private float xCoordinateForLemniscate;


    /// <summary>
    /// The pools are filled once in Start with inactive prefab copies; the generators take objects
    /// from them instead of instantiating during play.
    /// </summary>
    private GameObjectPool<GameObject> carrots;
    private GameObjectPool<GameObject> goldenCarrots;
    private GameObjectPool<GameObject> ducks;
    private GameObjectPool<GameObject> anvils;
    private GameObjectPool<GameObject> rockets;
    private GameObjectPool<GameObject> helicopters;
    private GameObjectPool<IGroup> sticks;
    private GameObjectPool<IGroup> carrotsGroups1;
    private GameObjectPool<IGroup> carrotsGroups2;
    private GameObjectPool<IGroup> eightSpiral;
    private int height;
    private List<Vector2> points;
    private List<Color> baloonColors;

    private bool firstCarrotGrid = true;
    private bool secondCarrotGrid = true;

    /// <summary>
    /// Each of these flags is cleared when its place-2 spawn fires, so that spawn happens once per
    /// run.
    /// </summary>
    private bool firstRocket = true;
    private bool secondRocket = true;

    private bool firstFlock = true;
    private bool secondFlock = true;

    private bool firstUfo = true;
    private bool secondUfo = true;

    // Use this for initialization
    private void Start() {
        Application.targetFrameRate = 30;
        // init sets height and the cursors that every generator reads in Update.
        init();
        initBonuses();

        switch (GameBussinesManager.Instance().currentPlace) {
            case 0:
                // z is drawn between 200 above the negated full height and 200 below the negated
                // parachute start height; x and y are whole numbers from -3 to 2, because the int
                // overload excludes the maximum.
                Instantiate(magneet, new Vector3(Random.Range(-3, 3), Random.Range(-3, 3), Random.Range(-GameBussinesManager.Instance().GetCurrentHeight() + 200, -GameBussinesManager.Instance().getCurrentStartParashootHeight() - 200)), Quaternion.identity);
                break;
            case 1:
                Instantiate(magneet, new Vector3(Random.Range(-3, 3), Random.Range(-3, 3), Random.Range(-GameBussinesManager.Instance().GetCurrentHeight() + 200, -GameBussinesManager.Instance().getCurrentStartParashootHeight() - 200)), Quaternion.identity);
                break;
            case 2:
                Instantiate(box, new Vector3(Random.Range(-3, 3), Random.Range(-3, 3), Random.Range(-GameBussinesManager.Instance().GetCurrentHeight() + 200, -GameBussinesManager.Instance().getCurrentStartParashootHeight() - 200)), Quaternion.identity);
                // The int overload returns -1 or 0, so a portal appears in roughly half of place 2
                // runs.
                int rand = Random.Range(-1, 1);
                if (rand < 0) {
                    Instantiate(portal, new Vector3(Random.Range(-3, 3), Random.Range(-3, 3), Random.Range(-GameBussinesManager.Instance().GetCurrentHeight() + 200, -GameBussinesManager.Instance().getCurrentStartParashootHeight() - 200)), Quaternion.identity);
                }
                break;
        }

        carrots = new GameObjectPool<GameObject>();
        goldenCarrots = new GameObjectPool<GameObject>();
        ducks = new GameObjectPool<GameObject>();
        anvils = new GameObjectPool<GameObject>();
        rockets = new GameObjectPool<GameObject>();
        helicopters = new GameObjectPool<GameObject>();
        carrotsGroups1 = new GameObjectPool<IGroup>();
        carrotsGroups2 = new GameObjectPool<IGroup>();
        eightSpiral = new GameObjectPool<IGroup>();
        sticks = new GameObjectPool<IGroup>();
        // These 30 loose carrots are shared by the rhombus, spiral, double spiral and chaos
        // patterns.
        for (int i = 0; i < 30; i++) {
            GameObject obj = Instantiate(myObjects) as GameObject;
            obj.SetActive(false);
            carrots.AddObj(obj);
        }
        for (int i = 0; i < 2; i++) {
            GameObject obj = Instantiate(goldenCarrot) as GameObject;
            obj.SetActive(false);
            goldenCarrots.AddObj(obj);
        }
        for (int i = 0; i < 2; i++) {
            GameObject obj = Instantiate(duck) as GameObject;
            obj.SetActive(false);
            ducks.AddObj(obj);
        }
        for (int i = 0; i < 3; i++) {
            GameObject obj = Instantiate(anvil) as GameObject;
            obj.SetActive(false);
            anvils.AddObj(obj);
        }
        for (int i = 0; i < 2; i++) {
            GameObject obj = Instantiate(rocket) as GameObject;
            obj.SetActive(false);
            rockets.AddObj(obj);
        }

        for (int i = 0; i < 2; i++) {
            GameObject obj = Instantiate(helicopter) as GameObject;
            obj.SetActive(false);
            helicopters.AddObj(obj);
        }

        for (int i = 0; i < 3; i++) {
            GameObject obj = Instantiate(carrotGroup2) as GameObject;
            obj.SetActive(false);
            // Groups are pooled through their IGroup component, and PreInitiate is called once
            // while the group is still inactive, before any later Initiate.
            IGroup script = obj.GetComponent<CarrotGroupGameObject>();
            script.PreInitiate();
            carrotsGroups2.AddObj(script);
        }


        for (int i = 0; i < 3; i++) {
            GameObject obj = Instantiate(carrotGroup1) as GameObject;
            obj.SetActive(false);
            IGroup script = obj.GetComponent<CarrotGroupGameObject>();
            script.PreInitiate();
            carrotsGroups1.AddObj(script);
        }

        for (int i = 0; i < 3; i++) {
            GameObject obj = Instantiate(LemniscateGroup) as GameObject;
            obj.SetActive(false);
            IGroup script = obj.GetComponent<CarrotGroupGameObject>();
            script.PreInitiate();
            eightSpiral.AddObj(script);
        }

        // Reads the first four entries of carrotSticks, so the list must hold at least four
        // prefabs.
        for (int i = 0; i < 4; i++) {
            GameObject obj = Instantiate(carrotSticks[i]) as GameObject;
            obj.SetActive(false);
            IGroup script = obj.GetComponent<CarrotGroupGameObject>();
            script.PreInitiate();
            sticks.AddObj(script);
        }
    }

    private void initBonuses() {
        if (GameController.Instance().activeBonuses[0]) {
            // Bonus 0 halves the golden carrot spacing, from 250 to 125.
            distanceGoldenCarrots = 125;
        } else {
            distanceGoldenCarrots = 250;
        }
        if (GameController.Instance().activeBonuses[1]) {
            // Bonus 1 adds an extra box, placed with the same ranges used in Start.
            Instantiate(box, new Vector3(Random.Range(-3, 3), Random.Range(-3, 3), Random.Range(-GameBussinesManager.Instance().GetCurrentHeight() + 200, -GameBussinesManager.Instance().getCurrentStartParashootHeight() - 200)), Quaternion.identity);
        }
        if (GameController.Instance().activeBonuses[2]) {
            Instantiate(magneet, new Vector3(Random.Range(-3, 3), Random.Range(-3, 3), Random.Range(-GameBussinesManager.Instance().GetCurrentHeight() + 200, -GameBussinesManager.Instance().getCurrentStartParashootHeight() - 200)), Quaternion.identity);
        }

        // Place 2 gets balloons even without bonus 3; the flag only changes how many there are and
        // how far along z they can reach.
        if (GameController.Instance().activeBonuses[3] || GameBussinesManager.Instance().currentPlace == 2) {
            GenerateBaloons(GameController.Instance().activeBonuses[3]);
        }

        if (GameController.Instance().activeBonuses[4]) {
            // Bonus 4 grants one protection point.
            GameController.Instance().protectPoints = 1;
        }
    }

    private void GenerateBaloon(int i) {
        Vector2 point = new Vector2(Random.Range(-2f, 2f), Random.Range(-2f, 2f));
        // The color is set on the prefab itself before Instantiate, so the new copy inherits it;
        // the prefab keeps the last color assigned.
        baloon.GetComponent<SpriteRenderer>().color = baloonColors[i];
        if (GameController.Instance().activeBonuses[3]) {
            // With bonus 3 the z range extends to 400, past zero; without it, the range stops at
            // 0.
            Instantiate(baloon, new Vector3(point.x, point.y, Random.Range(-GameBussinesManager.Instance().GetCurrentHeight(), 400)), Quaternion.identity);
        } else {
            Instantiate(baloon, new Vector3(point.x, point.y, Random.Range(-GameBussinesManager.Instance().GetCurrentHeight(), 0)), Quaternion.identity);

        }
    }

    // Update is called once per frame
    private void Update() {
        // Only places 0, 1 and 2 generate anything; any other value spawns nothing.
        switch (GameBussinesManager.Instance().currentPlace) {
            case 0:
                generateFirstPlaceGameObjects();
                break;
            case 1:
                generateSecondPlaceGameObjects();
                break;
            case 2:
                generateThirdPlaceGameObjects();
                break;
        }
    }

    private void init() {
        // GetCurrentHeight is negated so the run covers negative z up to zero. For example, a
        // height of 1000 gives height -1000: carrots and golden carrots start at -950, the anvil
        // check at -1150, and ducks and helicopters at -900.
        height = -GameBussinesManager.Instance().GetCurrentHeight();
        startCarrot = height + 50;
        startGoldenCarrot = height + 50;
        startAnvil = height - 150;
        startRocket = height + 50;
        startDuck = height + 100;
        startHelicopter = height + 100;
    }

    private void generateFirstPlaceGameObjects() {
        // Bands are tested from the bottom up. With height -1000, z up to -850 uses chaos, up to
        // -550 rhombus, and up to -120 spiral; above -120 no carrot pattern is added.
        if (transform.position.z <= height * 0.85f) {
            // A step is taken only while the carrot cursor is at most 60 units ahead of this
            // object, so carrots are laid just in front of it, one step per frame.
            if (transform.position.z >= startCarrot - 60f) {
                GenerateChaos();
            }

        } else if (transform.position.z <= height * 0.55f) {
            if (transform.position.z >= startCarrot - 60f) {
                GenerateRhombus();
            }
        } else if (transform.position.z <= -120f) {
            if (transform.position.z >= startCarrot - 60f) {
                GenerateSpiral();
            }
        }
        // These run every frame whatever the band; each spawns only when its own cursor is
        // reached.
        GenerateRocket(150);
        GenerateGoldenCarrot(distanceGoldenCarrots);
        GenerateAnvil();
        GenerateDuck(170);
    }

    private void generateSecondPlaceGameObjects() {
        if (transform.position.z <= height * 0.9f) {
            if (transform.position.z >= startCarrot - 60f) {
                GenerateSpiral();
            }
        } else if (transform.position.z <= height * 0.75f) {
            if (transform.position.z >= startCarrot - 60f) {
                GenerateChaos();
            }
        } else if (transform.position.z <= height * 0.55f) {
            if (transform.position.z >= startCarrot - 60f) {
                GenerateGroup1();
            }
        } else if (transform.position.z <= -120f) {
            // The eight-spiral group may be placed up to 200 units ahead, and afterwards the
            // cursor moves by 200.
            if (transform.position.z >= startCarrot - 200f) {
                GenerateEightSpiral();
            }
        }
        GenerateGoldenCarrot(distanceGoldenCarrots);
        GenerateAnvil();
        GenerateDuck(100);
        GenerateRocket(350);
        GenerateHelicopter(400);
    }

    private void generateThirdPlaceGameObjects() {
        if (transform.position.z <= height * 0.9f) {
            if (transform.position.z >= startCarrot - 60f) {
                GenerateGroup2();
            }
        } else if (transform.position.z <= height * 0.75f) {
            if (transform.position.z >= startCarrot - 60f) {
                GenerateSpiral();
            }
        } else if (transform.position.z <= height * 0.55f) {
            if (transform.position.z >= startCarrot - 60f) {
                GenerateSticks();
            }
        } else if (transform.position.z <= -120f) {
            if (transform.position.z >= startCarrot - 60f) {
                GenerateDoubleSpiral();
            }
        }

        GenerateGoldenCarrot(distanceGoldenCarrots);
        GenerateAnvil();
        GenerateHelicopter(300);
        GenerateDuck(100);

        // Each once-only spawn fires on the first frame this object passes its fraction of height.
        // It places the objects above that threshold: missiles 400 units, flocks 150 and UFOs 200.
        // With height -1000, the first pair of missiles appears when z reaches -750 and is placed
        // at z -350.
        if (transform.position.z >= height * 0.75f && firstRocket) {
            Instantiate(homingMissile, new Vector3(Random.Range(-20, 20), Random.Range(-20, 20), height * 0.75f + 400), Quaternion.identity);
            Instantiate(homingMissile, new Vector3(Random.Range(-20, 20), Random.Range(-20, 20), height * 0.75f + 400), Quaternion.identity);
            firstRocket = false;
        }

        if (transform.position.z >= height * 0.5f && secondRocket) {
            Instantiate(homingMissile, new Vector3(Random.Range(-20, 20), Random.Range(-20, 20), height * 0.5f + 400), Quaternion.identity);
            Instantiate(homingMissile, new Vector3(Random.Range(-20, 20), Random.Range(-20, 20), height * 0.5f + 400), Quaternion.identity);
            secondRocket = false;
        }

        if (transform.position.z >= height * 0.9f && firstFlock) {
            // Returns 0 or 1. A value of 1 puts the flock at x 13, turned -90 degrees about z; 0
            // mirrors it to x -13, turned 90 degrees.
            int rand = Random.Range(0, 2);
            if (rand > 0) {
                Instantiate(flock, new Vector3(13f, Random.Range(-1, 1), height * 0.9f + 150), Quaternion.Euler(0f, 0f, -90f));
            } else {
                Instantiate(flock, new Vector3(-13f, Random.Range(-1, 1), height * 0.9f + 150), Quaternion.Euler(0f, 0f, 90f));
            }
            firstFlock = false;
        }

        if (transform.position.z >= height * 0.6f && secondFlock) {
            int rand = Random.Range(0, 2);
            if (rand > 0) {
                Instantiate(flock, new Vector3(13f, Random.Range(-1, 1), height * 0.6f + 150), Quaternion.Euler(0f, 0f, -90f));
            } else {
                Instantiate(flock, new Vector3(-13f, Random.Range(-1, 1), height * 0.6f + 150), Quaternion.Euler(0f, 0f, 90f));
            }
            secondFlock = false;
        }

        if (transform.position.z >= height * 0.9f && firstUfo) {
            Instantiate(ufo, new Vector3(Random.Range(-3.5f, 3.5f), Random.Range(-3.5f, 3.5f), height * 0.9f + 200), Quaternion.Euler(270, 0, 0));
            firstUfo = false;
        }

        if (transform.position.z >= height * 0.6f && secondUfo) {
            Instantiate(ufo, new Vector3(Random.Range(-3.5f, 3.5f), Random.Range(-3.5f, 3.5f), height * 0.6f + 200), Quaternion.Euler(270, 0, 0));
            secondUfo = false;
        }
    }

    private void GenerateRhombus() {
        // Four carrots around point, all at the same z: the base, one 1.5 above it, and two 1 to
        // each side and 0.5 up.
        Vector2 point = new Vector2(Random.Range(-2.5f, 2.5f), Random.Range(-3.5f, 3.5f));
        GameObject obj = carrots.GetObject();
        obj.SetActive(true);
        obj.transform.position = new Vector3(point.x, point.y, startCarrot);
        obj = carrots.GetObject();
        obj.SetActive(true);
        obj.transform.position = new Vector3(point.x, point.y + 1.5f, startCarrot);
        obj = carrots.GetObject();
        obj.SetActive(true);
        obj.transform.position = new Vector3(point.x + 1, point.y + 0.5f, startCarrot);
        obj = carrots.GetObject();
        obj.SetActive(true);
        obj.transform.position = new Vector3(point.x - 1, point.y + 0.5f, startCarrot);
        // Rhombi are spaced 25 units apart along z.
        startCarrot += 25;
    }

    private void GenerateSpiral() {
        GameObject obj = carrots.GetObject();
        obj.SetActive(true);
        // Radius 2 around the axis; each step turns one radian and moves 10 units along z.
        obj.transform.position = new Vector3(2 * Mathf.Cos(angle), 2 * Mathf.Sin(angle), startCarrot);
        startCarrot += 10;
        angle += 1;
    }

    private void GenerateDoubleSpiral() {
        GameObject obj1 = carrots.GetObject();
        GameObject obj2 = carrots.GetObject();
        obj1.SetActive(true);
        obj2.SetActive(true);
        obj1.transform.position = new Vector3(2 * Mathf.Cos(angle), 2 * Mathf.Sin(angle), startCarrot);
        // The second carrot is mirrored through the axis, so the two spirals stay opposite each
        // other.
        obj2.transform.position = new Vector3(-2 * Mathf.Cos(angle), -2 * Mathf.Sin(angle), startCarrot);
        startCarrot += 10;
        angle += 1;
    }

    private void GenerateChaos() {
        // The int overload excludes 6, so this always adds 5.
        startCarrot += Random.Range(5, 6);
        GameObject obj = carrots.GetObject();
        obj.SetActive(true);
        // An ellipse with half-widths 2.5 in x and 4 in y; the angle then jumps by a random 0.5 to
        // 2 radians, which scatters the carrots.
        obj.transform.position = new Vector3(2.5f * Mathf.Cos(angle), 4 * Mathf.Sin(angle), startCarrot);
        angle += Random.Range(0.5f, 2);
    }

    private void GenerateGoldenCarrot(int distance) {
        // The cursor moves before the carrot is placed, so each golden carrot appears one spacing
        // ahead of the point that triggered it. With spacing 250 and cursor -950, reaching -950
        // places one at -700.
        if (transform.position.z >= startGoldenCarrot) {
            startGoldenCarrot += distance;
            GameObject gObj = goldenCarrots.GetObject();
            gObj.transform.position = new Vector3(Random.Range(-3, 3), Random.Range(-4, 4), startGoldenCarrot);
            gObj.SetActive(true);
        }
    }

    /// <summary>
    /// The parameter height hides the field of the same name; here it is the spacing between ducks.
    /// </summary>
    private void GenerateDuck(int height) {
        if (transform.position.z >= startDuck) {
            startDuck += height;
            GameObject gObj = ducks.GetObject();
            gObj.transform.position = new Vector3(Random.Range(-3, 3), Random.Range(-3, 3), startDuck);
            gObj.SetActive(true);
        }
    }

    private void GenerateAnvil() {
        if (transform.position.z >= startAnvil) {
            // Anvils are spaced 310 apart, and one whose z lands within 700 of zero stays
            // inactive. With height -1000, the first check at -1150 places an active anvil at
            // -840; the next one, at -530, stays inactive.
            startAnvil += 310f;
            GameObject gObj = anvils.GetObject();
            gObj.transform.position = new Vector3(Random.Range(-2, 2), Random.Range(-2, 2), startAnvil);
            if (-gObj.transform.position.z < 700) {
                gObj.SetActive(false);
            } else {
                gObj.SetActive(true);
            }
        }
    }

    private void GenerateRocket(int distance) {
        if (transform.position.z >= startRocket) {
            startRocket += distance;
            GameObject gObj = rockets.GetObject();
            gObj.transform.position = new Vector3(Random.Range(-4, 4), Random.Range(-4, 4), startRocket);
            // The rotation is set on every spawn, turning the rocket 180 degrees about y.
            gObj.transform.eulerAngles = new Vector3(0, 180, 0);
            gObj.SetActive(true);
        }
    }

    private void GenerateHelicopter(int distance) {
        if (transform.position.z >= startHelicopter) {
            startHelicopter += distance;
            Vector3 position;
            // A value of 0 or 1 picks the helicopter's side, x -4 or 4; y is a whole number from
            // -6 to 2.
            int rand = Random.Range(0, 2);
            if (rand > 0) {
                position = new Vector3(-4f, Random.Range(-6, 3), startHelicopter);
            } else {
                position = new Vector3(4f, Random.Range(-6, 3), startHelicopter);
            }
            GameObject gObj = helicopters.GetObject();
            gObj.transform.position = position;
            gObj.SetActive(true);
        }
    }

    private void GenerateGroup1() {
        Vector3 position = new Vector3(Random.Range(-2.5f, 2.5f), Random.Range(-3.5f, 3.5f), startCarrot);
        // SetActive and SetPosition run before Initiate, so Initiate runs with the group already
        // active and in place.
        IGroup group = carrotsGroups1.GetObject();
        group.SetActive(true);
        group.SetPosition(position);
        group.Initiate();
        startCarrot += 25;
    }

    private void GenerateGroup2() {
        Vector3 position = new Vector3(Random.Range(-2.5f, 2.5f), Random.Range(-3.5f, 3.5f), startCarrot);
        IGroup group = carrotsGroups2.GetObject();
        group.SetActive(true);
        group.SetPosition(position);
        group.Initiate();
        startCarrot += 25;
    }

    private void GenerateEightSpiral() {
        // Uses a fixed x of 1 and y of 9 instead of random values.
        Vector3 position = new Vector3(1, 9, startCarrot);
        IGroup group = eightSpiral.GetObject();
        group.SetActive(true);
        group.SetPosition(position);
        group.Initiate();
        startCarrot += 200;
    }

    private void GenerateSticks() {
        Vector3 position = new Vector3(Random.Range(-2.5f, 2.5f), Random.Range(-3.5f, 3.5f), startCarrot);
        IGroup group = sticks.GetObject();
        group.SetActive(true);
        group.SetPosition(position);
        group.Initiate();
        // Stick groups are spaced 50 units apart along z.
        startCarrot += 50;
    }

    private void GenerateBaloons(bool state) {
        baloonColors = new List<Color>();
        // count below never exceeds 4, so indexing baloonColors by i stays in range.
        baloonColors.Add(new Color32(0, 249, 53, 255));
        baloonColors.Add(new Color32(50, 0, 255, 255));
        baloonColors.Add(new Color32(191, 67, 246, 255));
        baloonColors.Add(new Color32(255, 0, 0, 255));
        baloonColors.Add(new Color32(231, 231, 231, 255));
        int count;
        // With bonus 3 there are 3 or 4 balloons; otherwise 0 to 4, because the int overload
        // excludes the maximum.
        if (state) {
            count = Random.Range(3, 5);
        } else {
            count = Random.Range(0, 5);
        }
        for (int i = 0; i < count; i++) {
            GenerateBaloon(i);
        }
    }
}
