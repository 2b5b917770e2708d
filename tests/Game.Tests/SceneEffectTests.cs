/*
 * Drives the scene's small MonoBehaviour effects frame by frame through EngineHost and checks what
 * each leaves behind. The effects covered are timers, UV and material offset animation, render
 * queues, banner and blink materials, hit colour and sound, volume fades, camera shake, follow and
 * viewport framing, sample movers and a help-ball tween. Each test ends by asserting that no
 * engine error was logged. Ball builds the moving collider that the hit effects react to.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SceneEffectTests
{
    /// <summary>
    /// Builds a gravity-free sphere on layer 19 moving along z at the given speed.
    /// </summary>
    static GameObject Ball(float z, float speed)
    {
        var ball = new GameObject("Ball") { layer = 19 };
        ball.transform.position = new Vector3(0, 0, z);
        ball.AddComponent<SphereCollider>();
        var body = ball.AddComponent<Rigidbody>();
        body.useGravity = false;
        body.velocity = new Vector3(0, 0, speed);
        return ball;
    }

    [Fact]
    public void TimersDeactivateOrDestroyTheirObject()
    {
        TestHost.Fresh();
        var a = new GameObject("A");
        a.SetActive(false);
        // delayTime is set while A is inactive, so its timer runs from the activation that
        // follows.
        a.AddComponent<AutoDeactive>().delayTime = 0.5f;
        a.SetActive(true);
        var b = new GameObject("B");
        var life = b.AddComponent<AudoDelayDeactive>();
        life.lifeTime = 1f;
        var c = new GameObject("C");
        c.AddComponent<AutoDestroyObject>().delayTime = 1f;
        var keep = new GameObject("Keep");
        keep.AddComponent<AutoDeactive>();

        // At 0.6 s only A's 0.5 s timer has run out; B and C, both with 1 s, are still there.
        EngineHost.Run(0.6f);
        Assert.False(a.activeSelf);
        Assert.True(b.activeSelf && c != null);
        // At 1.1 s B is deactivated and C destroyed, while Keep, whose delay was left at its
        // default, is still active.
        EngineHost.Run(0.5f);
        Assert.False(b.activeSelf);
        Assert.True(c == null);
        Assert.True(keep.activeSelf);

        // Reactivating both, with B's timer restarted by Reset, makes the same 0.5 s and 1 s split
        // repeat.
        a.SetActive(true);
        b.SetActive(true);
        life.Reset();
        EngineHost.Run(0.6f);
        Assert.False(a.activeSelf);
        Assert.True(b.activeSelf);
        EngineHost.Run(0.5f);
        Assert.False(b.activeSelf);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void MaterialEffectsMoveOffsetsColoursAndQueues()
    {
        TestHost.Fresh();
        var uv = new GameObject("UV").AddComponent<UITexture>();
        uv.material = new Material();
        var anim = uv.gameObject.AddComponent<AnimatedTextureUVs>();
        anim._uvTieX = 4;
        anim._uvTieY = 2;
        // With a 4 by 2 tile grid and 2.35 s elapsed, the offset is expected at x 0.75, the fourth
        // column, with y 0.
        EngineHost.Frame(2.35f);
        Assert.True(uv.material.GetTextureOffset("_MainTex") == new Vector2(0.75f, 0));

        var strip = new GameObject("Strip");
        strip.AddComponent<MeshRenderer>().sharedMaterials = new[] { new Material(), new Material() };
        strip.AddComponent<AniSpriteController>();
        // Frames of 0.2, 0.3 and 0.1 s add up to 0.6 s, by which the second material's y offset is
        // 0.25; one more 0.3 s frame brings both materials to 0.5.
        EngineHost.Frame(0.2f);
        EngineHost.Frame(0.3f);
        EngineHost.Frame(0.1f);
        Assert.Equal(0.25f, strip.GetComponent<MeshRenderer>().sharedMaterials[1].GetTextureOffset("_MainTex").y);
        EngineHost.Frame(0.3f);
        Assert.All(strip.GetComponent<MeshRenderer>().sharedMaterials, m => Assert.Equal(0.5f, m.GetTextureOffset("_MainTex").y));

        var front = new GameObject("Front");
        front.AddComponent<MeshRenderer>();
        new GameObject("Child").AddComponent<MeshRenderer>().transform.SetParent(front.transform, false);
        // Both the root renderer and its child are expected to end at renderQueue 4000.
        front.AddComponent<RenderFrontThanNGUI>();
        EngineHost.Frame(0.1f);
        Assert.All(front.GetComponentsInChildren<MeshRenderer>(), r => Assert.Equal(4000, r.material.renderQueue));

        var banner = new GameObject("Banner");
        // The banner has two named materials, and the second one's offset is the one watched.
        banner.AddComponent<MeshRenderer>().sharedMaterials = new[] { new Material { name = "ADS_01" }, new Material { name = "ADS_02" } };
        var stadium = banner.AddComponent<StadiumBannerController>();
        Material ads = banner.GetComponent<MeshRenderer>().sharedMaterials[1];
        // After 3 s the offset sits in its normal range: x 0.3 and y between -0.8 and 0.
        EngineHost.Run(3f);
        Vector2 shown = ads.GetTextureOffset("_MainTex");
        Assert.InRange(shown.y, -0.8f, 0f);
        Assert.Equal(0.3f, shown.x, 3);
        // OnGoalBanner moves the offset to y -0.9 within one frame, and 2.6 s later it is back
        // where it was before.
        stadium.OnGoalBanner();
        EngineHost.Frame(0.1f);
        Assert.Equal(-0.9f, ads.GetTextureOffset("_MainTex").y, 4);
        EngineHost.Run(2.6f);
        Assert.Equal(shown.y, ads.GetTextureOffset("_MainTex").y, 4);

        var blink = new GameObject("Blink");
        Material glow = blink.AddComponent<MeshRenderer>().material;
        blink.AddComponent<BlickEmissionController>();
        bool lit = false, back = false;
        // Forty frames at 30 fps span about 1.33 s; lit records the bright tint and back records
        // that the dark tint came after it, so a full blink must fit in that time.
        for (int i = 0; i < 40; i++)
        {
            EngineHost.Frame(1 / 30f);
            lit |= glow.GetColor("_TintColor") == NGUIMath.HexToColor(0xffffff80);
            back |= lit && glow.GetColor("_TintColor") == NGUIMath.HexToColor(0x80808080);
        }
        Assert.True(back);
        // Handing a material to a new controller through SetMaterial leaves isBlick false.
        var later = new GameObject("Later").AddComponent<BlickEmissionController>();
        later.SetMaterial(glow);
        Assert.False(later.isBlick);

        var post = new GameObject("Post");
        post.AddComponent<BoxCollider>();
        Material paint = post.AddComponent<MeshRenderer>().material;
        var hit = post.AddComponent<HitMaterialEffect>();
        hit.effectColor = Color.red;
        hit.speed = 20;
        hit.playVelocity = 5;
        var sound = post.AddComponent<ColliderHitSoundController>();
        sound.playVelocity = 5;
        sound.sfxName = "post";
        // At 4 m/s the hit is below playVelocity 5, so neither the colour nor the sound reacts.
        Ball(-1, 4);
        EngineHost.Frame(1 / 30f);
        Assert.Equal(Color.white, paint.color);
        Assert.False(SoundManager.Instance.lastSFXPlayTime.ContainsKey("post"));
        // At 20 m/s from the other side the hit exceeds 5: the paint moves toward red (g below 1,
        // r still 1) and the post sound is recorded as played.
        Ball(1, -20);
        EngineHost.Frame(1 / 30f);
        Assert.True(paint.color.g < 1 && paint.color.r == 1);
        Assert.True(SoundManager.Instance.lastSFXPlayTime.ContainsKey("post"));
        // Within 3 s the hit colour has faded back to white.
        EngineHost.Run(3f);
        Assert.True(paint.color == Color.white);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void TheMasterVolumeFadesOutAndThenBackInFromSilence()
    {
        TestHost.Fresh();
        SoundManager sound = SoundManager.Instance;
        AudioSource bgm = sound.GetComponent<AudioSource>();
        // Fading out over 1 s leaves the BGM source at 0 after 1.5 s. Fading in from silence stays
        // under half of bgmVolumeScale after 0.1 s and reaches the full scale after 1.5 s.
        sound.StartCoroutine(sound.FadeOutMasterVolume(1f));
        EngineHost.Run(1.5f);
        Assert.Equal(0f, bgm.volume);
        sound.StartCoroutine(sound.FadeInMasterVolume(1f));
        EngineHost.Frame(0.1f);
        Assert.InRange(bgm.volume, 0f, sound.bgmVolumeScale / 2);
        EngineHost.Run(1.5f);
        Assert.Equal(sound.bgmVolumeScale, bgm.volume);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void CamerasShakeFollowAndFrameAndTweensMove()
    {
        TestHost.Fresh();
        var rest = new Vector3(1, 2, 3);
        var shaker = new GameObject("Shaker");
        shaker.transform.localPosition = rest;
        var shake = shaker.AddComponent<ShakeCamera>();
        // A 0.5 s shake of amount 0.2 moves the camera off its rest position by at most 0.2 after
        // one frame and puts it exactly back at rest after 0.6 s in total.
        shake.shake = 0.5f;
        shake.shakeAmount = 0.2f;
        EngineHost.Frame(0.1f);
        Assert.InRange(Vector3.Distance(shaker.transform.localPosition, rest), 1e-4f, 0.2f);
        EngineHost.Run(0.5f);
        Assert.Equal(rest, shaker.transform.localPosition);

        var follow = new GameObject("Cam").AddComponent<CameraController>();
        // With both dampings at 100, one 0.1 s frame is expected to bring the camera fully onto
        // its follow pose: (0,5,5), looking at the target at z 10.
        follow.damping = follow.rotationDamping = 100;
        Transform cam = follow.transform, target = new GameObject("Target").transform;
        target.position = new Vector3(0, 0, 10);
        follow.StartFollowCamera(2f, target);
        EngineHost.Frame(0.1f);
        Assert.True(cam.position == new Vector3(0, 5, 5));
        Assert.True(cam.forward == (target.position - cam.position).normalized);
        EngineHost.Run(0.8f);
        // Moving the target keeps the camera at (0,5,5) but turns it to face the new target
        // position.
        target.position = new Vector3(0, 0, 20);
        EngineHost.Frame(0.1f);
        Assert.True(cam.position == new Vector3(0, 5, 5));
        Assert.True(cam.forward == (target.position - cam.position).normalized);
        // ResetFollowCamera puts the transform back at the origin with identity rotation.
        follow.ResetFollowCamera();
        Assert.True(cam.position == Vector3.zero && cam.rotation == Quaternion.identity);

        var source = new GameObject("Main") { tag = "MainCamera" }.AddComponent<Camera>();
        source.orthographic = true;
        var topLeft = new GameObject("TopLeft");
        // Corners at viewport (0.25,0.75) and (0.75,0.25) of the orthographic main camera give a
        // rect at 0.25,0.25 of width and height 0.5; with fullSize 2, orthographicSize is expected
        // to be half of it, 1.
        topLeft.transform.position = source.ViewportToWorldPoint(new Vector3(0.25f, 0.75f, 1));
        var view = new GameObject("View").AddComponent<Camera>();
        var port = view.gameObject.AddComponent<UIViewport>();
        port.topLeft = topLeft.transform;
        port.bottomRight = new GameObject("BottomRight").transform;
        port.bottomRight.position = source.ViewportToWorldPoint(new Vector3(0.75f, 0.25f, 1));
        port.fullSize = 2;
        EngineHost.Frame(0.1f);
        Assert.Equal("(x:0.25, y:0.25, width:0.50, height:0.50)", view.rect.ToString());
        Assert.Equal(1f, view.orthographicSize, 4);
        // Deactivating a corner object disables the view camera on the next frame.
        topLeft.SetActive(false);
        EngineHost.Frame(0.1f);
        Assert.False(view.enabled);

        var mover = new GameObject("Mover");
        mover.AddComponent<MoveSample>();
        var spinner = new GameObject("Spinner");
        spinner.AddComponent<RotateSample>();
        // The mover is at x 2 after 1.1 s and back at 0 after 2.1 s; at 1.4 s the spinner faces
        // straight down.
        EngineHost.Run(1.1f);
        Assert.Equal(2f, mover.transform.position.x, 2);
        EngineHost.Run(0.3f);
        Assert.True(Vector3.Distance(spinner.transform.forward, new Vector3(0, -1, 0)) < 0.01f);
        EngineHost.Run(0.7f);
        Assert.Equal(0f, mover.transform.position.x, 2);

        // timeScale is 0 throughout, yet the help ball still travels, so its tween must not rely
        // on scaled time.
        Time.timeScale = 0;
        var help = new GameObject("HelpBall");
        help.SetActive(false);
        var path = help.AddComponent<iTweenPath>();
        // The path is registered as SlowKickPath with two nodes, from z 0 to z 10.
        path.pathName = "SlowKickPath";
        path.nodes = new List<Vector3> { Vector3.zero, new Vector3(0, 0, 10) };
        help.AddComponent<HelpBallTweenController>();
        help.SetActive(true);
        // At 1.6 s the ball is between z 3 and 6; at 3 s it sits at 10 with its iTween gone, and
        // 0.5 s later it has started over near z 0.
        EngineHost.Run(1.6f);
        Assert.InRange(help.transform.position.z, 3f, 6f);
        EngineHost.Run(1.4f);
        Assert.Equal(10f, help.transform.position.z, 4);
        Assert.Null(help.GetComponent<iTween>());
        EngineHost.Run(0.5f);
        Assert.InRange(help.transform.position.z, 0f, 1f);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void SampleButtonsMasksAndAnimationEventsAct()
    {
        TestHost.Fresh();
        new GameObject("Info").AddComponent<SampleInfo>();
        new GameObject("Effects").AddComponent<CT01_SampleSceneGUI>().effect04 = new GameObject("Coin");
        // Buttons are pressed by label: Coin spawns effect04 and the link button opens its URL.
        GUI.Press("Coin");
        GUI.Press("http://itween.pixelplacement.com");
        EngineHost.Frame(0.1f);
        EngineHost.Frame(0.1f);
        Assert.Single(EngineHost.OpenedUrls);
        // After two frames there is exactly one opened URL and one Coin clone, placed at (0, 1.5,
        // 0).
        Assert.Single(EngineHost.RootObjects, g => g.name == "Coin(Clone)" && g.transform.position == new Vector3(0, 1.5f, 0));

        var legacy = new GameObject("CamAnim").AddComponent<Animation>();
        legacy.clips.Add(new AnimatorClip { name = "Run" });
        legacy.Play();
        var stop = new GameObject("Stop").AddComponent<CT01_StopCAM>();
        stop.camAnim = legacy;
        // OnMouseDown toggles: the first call stops the playing animation and returns false, the
        // second plays it again and returns true.
        Assert.False(stop.OnMouseDown() || legacy.isPlaying);
        Assert.True(stop.OnMouseDown() && legacy.isPlaying);
        var bg = new GameObject("BG");
        var visible = bg.AddComponent<CT01_VisibleBG>();
        visible.BG = bg;
        // The same toggle applies to the BG object's active state.
        Assert.False(visible.OnMouseDown() || bg.activeSelf);
        Assert.True(visible.OnMouseDown() && bg.activeSelf);

        // Only pixel (1,3) of the 4 by 4 sprite is opaque; local point (-25,25) maps onto it and
        // (25,-25) onto a transparent pixel.
        var texture = new Texture2D(4, 4);
        texture.SetPixel(1, 3, Color.white);
        var button = new GameObject("Button", typeof(RectTransform), typeof(Image));
        button.GetComponent<Image>().sprite = new Sprite { rect = new Rect(0, 0, 4, 4), texture = texture };
        var mask = button.AddComponent<AlphaButtonClickMask>();
        EngineHost.Frame(0.1f);
        Assert.True(mask.IsRaycastLocationValid(new Vector2(-25, 25), null));
        Assert.False(mask.IsRaycastLocationValid(new Vector2(25, -25), null));

        var actor = new GameObject("Actor");
        actor.SetActive(false);
        var animator = actor.AddComponent<Animator>();
        // At 0.1 s Idle sets speed 2 and plays kick, and at 0.2 s ChangeAnimation with 1,Dodge
        // switches to Dodge. At speed 2, the following 0.3 s covers 0.6 s of Dodge, past its 0.5 s
        // event that resets the speed to 1.
        animator.clips.Add(new AnimatorClip { name = "Idle", events = {
            new AnimationEvent { time = 0.1f, functionName = "SetAnimationSpeed", floatParameter = 2 },
            new AnimationEvent { time = 0.1f, functionName = "PlaySFX", stringParameter = "kick" },
            new AnimationEvent { time = 0.2f, functionName = "ChangeAnimation", stringParameter = "1,Dodge" } } });
        animator.clips.Add(new AnimatorClip { name = "Dodge", events = { new AnimationEvent { time = 0.5f, functionName = "ResetAnimationSpeed" } } });
        var user = actor.AddComponent<AnimationUserController>();
        user.animation = legacy;
        user.animationName = "Run";
        user.animationSpeed = 0.5f;
        // Activating the actor applies animationSpeed 0.5 to the legacy Run clip straight away.
        actor.SetActive(true);
        Assert.Equal(0.5f, legacy["Run"].speed);
        EngineHost.Frame(0.15f);
        Assert.Equal(2f, animator.speed);
        Assert.True(SoundManager.Instance.lastSFXPlayTime.ContainsKey("kick"));
        EngineHost.Frame(0.05f);
        Assert.True(animator.GetCurrentAnimatorStateInfo(0).IsName("Dodge"));
        EngineHost.Frame(0.3f);
        Assert.Equal(1f, animator.speed);
        Assert.Empty(EngineHost.Errors);
    }
}
