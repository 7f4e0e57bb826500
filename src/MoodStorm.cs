/*
 * Drives a repeating storm build-up. Each cycle lasts a random span between
 * minMaxBuildupTimespan.x and .y seconds, and atmosphereBuildupCurve maps the cycle's progress to
 * buildupState. That state blends the fog colour and distances from the values captured on enable
 * toward the storm values. It also starts or stops the particle systems and scales a float on each
 * material. Above flashThreshold, the fog colour flickers toward flashColor using Perlin noise.
 */
using UnityEngine;

public class MoodStorm : MonoBehaviour {
	public AnimationCurve atmosphereBuildupCurve = AnimationCurve.Linear(0,0,1,1);
    public float buildupState;
    public float randNumber;
    public Vector2 minMaxBuildupTimespan = new Vector2(15,30);
    public Vector2 buildupFogStartEndDistances = new Vector2(10,64);
    public Color atmosphereBuildupFogColor = Color.white;
    public Color flashColor = Color.white;
    public float flashThreshold = 0.8f;
    public float flashFlickerTime = 1f;
    public float flashFlickerAmount = 1f;
    public float timespanStretch;
    public float particleEmitThreshold = 0.6f;
    public ParticleSystem[] particles;
    public Material[] materialsToAffect;
    public Color fogColor;
    float fogStartDist;
    float fogEndDist;
    
    bool startAnew;
    float storedtime;
    Color storedColor;

    void OnEnable(){
		
		// The scene's fog is captured here so every blend starts from it; enabling the component
		// again recaptures whatever fog is set at that moment.
		fogColor = RenderSettings.fogColor;
		fogStartDist = RenderSettings.fogStartDistance;
		fogEndDist = RenderSettings.fogEndDistance;
        
        EvaluateNewRandomTimespan();
    }
	
	void Update(){
        
        // Cycle progress from 0 to 1; a new random span starts at 0.99, e.g. 14.85 s into a 15 s
        // span, or at once when a long frame went past the span's end.
        float degree = Mathf.Min((Time.time - storedtime) / timespanStretch, 1);
        if(degree >= 0.99f){
            EvaluateNewRandomTimespan();
        }

        // Uses the ratio since the cycle's start, which restarts at 0 when a new span begins.
        buildupState = atmosphereBuildupCurve.Evaluate((Time.time - storedtime) / timespanStretch);

        // Perlin noise sampled along time, scaled by flashFlickerAmount, which Lerp clamps to
        // 0..1; e.g. amount 0.5 and noise 0.8 give 0.4.
        float flickering = Mathf.Lerp(0, Mathf.PerlinNoise(Time.time * flashFlickerTime, 0), flashFlickerAmount);
        
        foreach(ParticleSystem particle in particles){
            if(particle != null){
                if (buildupState >= particleEmitThreshold){
                    particle.gameObject.SetActive(true);
                    if(!particle.isPlaying){
                        particle.Play();
                    }
                }else{
                    particle.Stop();
                }
            }

        }
        

        foreach(Material material in materialsToAffect){
            if(material != null){
                // _Multiplier runs upward from 0.5 as the state rises; e.g. with the default
                // linear curve it reaches 1.5 at full state.
                material.SetFloat("_Multiplier", buildupState + 0.5f);
            }
        }

        // Just under the threshold (0.75 to 0.8 with the defaults), the current fog colour is
        // stored as the starting colour for the flash blend.
        if(buildupState > flashThreshold - 0.05f && buildupState < flashThreshold){
            storedColor = RenderSettings.fogColor;
        }
        RenderSettings.fogColor = buildupState <= flashThreshold ? Color.Lerp(fogColor, atmosphereBuildupFogColor, buildupState) : Color.Lerp(storedColor, flashColor, flickering);
        RenderSettings.fogStartDistance = Mathf.Lerp(fogStartDist, buildupFogStartEndDistances.x, buildupState);
        RenderSettings.fogEndDistance = Mathf.Lerp(fogEndDist, buildupFogStartEndDistances.y, buildupState);
	}

	void EvaluateNewRandomTimespan(){

        storedtime = Time.time;
        randNumber = Random.value;
        // E.g. randNumber 0.5 with the default 15..30 range gives a 22.5 s span.
        timespanStretch = Mathf.Lerp(minMaxBuildupTimespan.x, minMaxBuildupTimespan.y, randNumber);
    }
}
