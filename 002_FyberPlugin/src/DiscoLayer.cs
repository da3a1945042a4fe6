/*
 * Draws a disco light show of four rings of additive light sprites that shimmer and change colour.
 * An inner container spins every frame, while the outer container tracks a point opposite the
 * header's disco ball. The layer fades in when created, and Close fades it out and removes it.
 */
using System;
using UnityEngine;

public class DiscoLayer : FContainer
{
    public FContainer swirlLightsOuter;
    public FContainer swirlLightsInner;
    
    public DiscoLayer()
    {
        SetupSwirl();
        Go.to(this, 0.5f, new TweenConfig().alpha(1f));
        
        ListenForUpdate(HandleUpdate);
    }
    
    /// <summary>
    /// Puts the outer container on a circle of radius LOT_HEIGHT/2 + 20 around (0, LOT_HEIGHT),
    /// half a turn from the disco ball's angle with the vertical direction flipped. The inner
    /// container turns by 3 every frame whether or not a ball exists.
    /// </summary>
    private void HandleUpdate()
    {
        DiscoBall discoBall = Core.toastManager.header.discoBall;
        if (discoBall != null) {
            float angleDeg = discoBall.angle + Mathf.PI;
            float angle = angleDeg * Mathf.Rad2Deg - 90;
            float dist = Config.LOT_HEIGHT/2 + 20;
            float xx = 0 + Mathf.Cos(-angleDeg) * dist;
            float yy = Config.LOT_HEIGHT + Mathf.Sin(-angleDeg) * dist;
            
            swirlLightsOuter.SetPosition(xx, yy);
        }
        
        swirlLightsInner.rotation -= 3;
    }
    
    private void SetupSwirl()
    {
        AddChild(swirlLightsOuter = new FContainer());
        swirlLightsOuter.SetPosition(0, Config.LOT_HEIGHT/2 - 20);
        
        swirlLightsOuter.AddChild(swirlLightsInner = new FContainer());
        // Squashing the outer container vertically turns the spinning rings into ellipses.
        swirlLightsOuter.scaleY = 0.75f;
            
        // Four rings with 3+6+12+20 = 41 lights; scaleMod shrinks the scale and alpha jitter on
        // the larger rings.
        CreateSwirlLights(3, 20, 1f);
        CreateSwirlLights(6, 50, 0.8f);
        CreateSwirlLights(12, 100, 0.7f);
        CreateSwirlLights(20, 150, 0.5f);
                
    }
    
    private void CreateSwirlLights(int count, float radius, float scaleMod)
    {
        // For example, count 3 gives 2π/3, placing lights at 0°, 120° and 240°, with each radius
        // jittered to 0.8–1.1 of the ring (16–22 px for radius 20).
        float angleIncrement = Mathf.PI * 2 / count;
        
        float angle = 0;
        for(int i=0; i<count; i++) {
            float wobbledAngle = angle + RXRandom.Range(-0.003f, 0.003f);
            float wobbledRadius = radius*RXRandom.Range(0.8f, 1.1f);
            
            FSprite lightSprite = new FSprite("Region/Disco/effects/DiscoLightA");
            swirlLightsInner.AddChild(lightSprite);
            lightSprite.x = Mathf.Cos(wobbledAngle)*wobbledRadius;
            lightSprite.y = Mathf.Sin(wobbledAngle)*wobbledRadius;
            lightSprite.scale = 0.7f + RXRandom.Range(-0.1f, 0.1f)*scaleMod;
            float baseAlpha = lightSprite.alpha = 0.06f + RXRandom.Range(-0.02f, 0.02f)*scaleMod;
            
            float period = RXRandom.Range(5f, 10f);
            int changeTime = RXRandom.Range(50, 200);
            // Alpha swings ±0.03 around its base, and on frames that are multiples of changeTime
            // the colour resets to the party base colour raised by 0.4 per channel.
            lightSprite.ListenForUpdate(() => {
                lightSprite.alpha = baseAlpha + 0.03f*Mathf.Sin(Time.time*period);
                
                if (Time.frameCount % changeTime == 0) {
                    lightSprite.color = Core.partyManager.baseColor + new Color(0.4f, 0.4f, 0.4f);
                }
            });
            
            lightSprite.shader = FShader.Additive;
                
            angle += angleIncrement;
        }
    }
    
    public void Close() {
        Go.to(this, 0.5f, new TweenConfig().alpha(0f).removeWhenComplete());
    }
}
