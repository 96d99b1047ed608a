using UnityEngine;
using UnityEngine.Rendering.Universal;
using Xunit;

public class EffectTests : GameTest
{
    private static T Effect<T>(string name, Vector3 position, System.Action<T> setUp = null) where T : Component
    {
        T effect = null;
        Host.Build(() =>
        {
            GameObject go = Game.New(name);
            go.transform.position = position;
            go.AddComponent<SpriteRenderer>();
            effect = Wire(go.AddComponent<T>());
            setUp?.Invoke(effect);
        });
        return effect;
    }

    // Job 23: objects move, respawn at their start, move to targets and follow the camera
    [Fact]
    public void ObjectsMoveAndRespawn()
    {
        Managers();
        var left = Effect<ObjectSideMove>("Cloud", Vector3.zero);
        var right = Effect<ObjectSideMoveRight>("Bird", Vector3.zero);
        var reset = Effect<ResetObject>("Boat", new Vector3(-11f, 0f, 0f));
        reset.start_x = 10f; reset.end_x = -10f; reset.randomness_value = 2f;
        reset.sprites = new[] { Game.Art<Sprite>("boat0"), Game.Art<Sprite>("boat1") };
        var resetPlain = Effect<ResetObjectNotRandom>("Leaf", new Vector3(11f, 0f, 0f));
        resetPlain.start_x = -10f; resetPlain.end_x = 10f; resetPlain.moveLeft = true;
        var resetXY = Effect<ResetPositionXY>("Fish", new Vector3(3f, 3f, 0f));
        resetXY.endPosition.position = new Vector3(3f, 3f, 0f);
        resetXY.startPosition.position = new Vector3(-3f, 1f, 0f);
        var mover = Effect<MoveToPosition>("Cat", Vector3.zero, m => m.targetObject = Game.New("Bowl"));
        mover.targetObject.transform.position = new Vector3(1f, 0f, 0f);
        var random = Effect<RandomMovement>("Firefly", Vector3.zero);
        Camera camera = RoomCamera().mainCamera;
        var layer = Effect<ParallaxLayer>("Hills", Vector3.zero);
        var parallax = Effect<Parallax>("Sky", Vector3.zero, p => { p.parallaxScales = new float[0]; p.backgrounds = new Transform[5]; });
        for (int i = 0; i < 5; i++) parallax.backgrounds[i] = Game.New("Background" + i).transform;

        Host.Run(0.6f);
        camera.transform.position = new Vector3(4f, 0f, 0f);
        Host.Step();

        Assert.Equal(-3f, left.transform.position.x, 0);
        Assert.Equal(3f, right.transform.position.x, 0);
        Assert.InRange(reset.transform.position.x, 10f, 12f);
        Assert.Contains(reset.spriteRenderer.sprite, reset.sprites);
        Assert.Equal(-10f, resetPlain.transform.position.x, 1);
        Assert.Equal(new Vector3(-3f, 1f, 0f), resetXY.transform.position);
        Assert.Equal(new Vector3(1f, 0f, 0f), mover.transform.position);
        Assert.NotEqual(Vector3.zero, random.transform.position);
        Assert.Equal(2f, layer.transform.position.x, 3);
        Assert.True(parallax.backgrounds[0].position.x < 0f);
    }

    // Prefabs are spawned on their timers; objects past their limit are destroyed
    [Fact]
    public void ObjectsSpawnAndAreDestroyed()
    {
        Managers();
        GameObject wave = Host.NewPrefab("Wave");
        wave.AddComponent<DestroyOnCollision>().pos_x = -5f;
        wave.AddComponent<ObjectSideMove>().speed = 1f;
        var spawner = Effect<WaveSpawner>("Sea", new Vector3(0f, -2f, 0f));
        spawner.wavePrefab = wave;
        var timer = Effect<CreatePrefabTimer>("Chimney", Vector3.zero);
        timer.prefab = wave;
        timer.positionReference.transform.position = new Vector3(0f, 5f, 0f);

        Host.Run(3.05f);
        GameObject[] clones = Host.Find("Wave(Clone)");
        Assert.True(clones.Length >= 2);
        Host.Run(6f);
        Assert.All(clones, c => Assert.True(c == null));
    }

    // Clicks toggle lights and objects, sprites squash and shake back; animations play (from a random frame) and return to idle
    [Fact]
    public void ClicksAndAnimations()
    {
        Managers();
        var lamp = Effect<TurnLightOnClick>("Lamp", Vector3.zero);
        var wardrobe = Effect<RoomActivateObjects>("Wardrobe", Vector3.zero);
        wardrobe.objectToActivate.SetActive(false);
        var stretch = Effect<SpriteStretch>("Pillow", Vector3.zero);
        var giggle = Effect<SpriteGiggle>("Plant", new Vector3(1f, 0f, 0f));
        var flicker = Effect<CandleLightFlicker>("Candle", Vector3.zero);
        var clip = new AnimationClip { name = "drink", length = 0.5f };
        var coffee = Effect<IthyaDrinkingCoffeeAnim>("Coffee", Vector3.zero, c =>
        {
            c.animator.runtimeAnimatorController = new RuntimeAnimatorController { clips = new[] { clip } };
            c.animationName = "drink";
            c.animationDelay = 1.5f;
        });
        var reading = Effect<IthyaReading>("Reading", Vector3.zero, r =>
        {
            r.animationDelay = 1.5f;
            r.animationHandler.animator = coffee.animator;
            r.animationHandler.animationName = "drink";
            Wire(r.animationHandler);
        });
        AutoSpriteLoader autoSprite = null;
        Host.Build(() =>
        {
            GameObject poster = Game.New("Poster");
            poster.AddComponent<SpriteRenderer>().sprite = Game.Art<Sprite>("poster");
            autoSprite = poster.AddComponent<AutoSpriteLoader>();
        });
        var found = Effect<ElementalFoundAnim>("Sparkles", Vector3.zero);
        found.gameObject.AddComponent<Animator>().runtimeAnimatorController = coffee.animator.runtimeAnimatorController;
        var frames = Effect<RandomStartFrameAnimation>("Torch", Vector3.zero, f => f.animationStateName = "burn");
        var windmill = Effect<RandomFrameAnimation>("Windmill", Vector3.zero, f => f.gameObject.AddComponent<Animator>());
        Host.Step();

        lamp.gameObject.SendMessage("OnMouseDown");
        Assert.False(lamp.lightObjects.activeSelf);
        Assert.Equal("fire", Playing("UISource"));
        wardrobe.gameObject.SendMessage("OnMouseDown");
        Assert.True(wardrobe.objectToActivate.activeSelf);
        Assert.False(wardrobe.objectToDeactivate.activeSelf);
        stretch.gameObject.SendMessage("OnMouseDown");
        giggle.gameObject.SendMessage("OnMouseDown");
        Host.Step();
        giggle.gameObject.SendMessage("OnMouseDown");
        Host.Run(0.1f);
        Assert.NotEqual(1f, stretch.transform.localScale.y);
        Host.Run(0.9f);
        Assert.Equal(Vector3.one, stretch.transform.localScale);
        Assert.Equal(new Vector3(1f, 0f, 0f), giggle.transform.position);
        Assert.InRange(flicker.light2D.intensity, flicker.minIntensity, flicker.maxIntensity);
        Assert.True(found == null);
        Assert.Equal("burn", frames.animator.currentState);
        Assert.NotEqual(0f, frames.animator.normalizedTime);
        Assert.NotEqual(0f, windmill.GetComponent<Animator>().normalizedTime);

        Host.Run(0.55f);
        Assert.True(coffee.IthyaDrinking.activeSelf);
        Assert.False(coffee.IthyaIdle.activeSelf);
        Assert.False(reading.animationHandler.armIdle.activeSelf);
        Host.Run(0.55f);
        Assert.True(coffee.IthyaIdle.activeSelf);
        Assert.True(reading.animationHandler.armIdle.activeSelf);

        autoSprite.gameObject.SetActive(false);
        Assert.Null(autoSprite.GetComponent<SpriteRenderer>().sprite);
        autoSprite.gameObject.SetActive(true);
        Assert.Equal("poster", autoSprite.GetComponent<SpriteRenderer>().sprite.name);
    }
}
