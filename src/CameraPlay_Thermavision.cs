/*
 * Fades a full-screen thermal-vision shader effect in and out on the camera it is attached to.
 * While CamTurnOff is false, Update raises Timer from 0 toward 1 at 1/Duration per second; while
 * it is true, Update lowers it. The value is copied into flashy, and OnRenderImage reshapes it
 * through a curve into the shader's _Fade. Once the fade-out drops below 0, the component clears
 * the shared CameraPlay.Thermavision_Switch flag and destroys itself.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
 public class CameraPlay_Thermavision : MonoBehaviour
 {
  public Shader SCShader;
 
  private float TimeX = 1.0f;
 
  private Vector4 ScreenResolution;
 
 [HideInInspector]
 public  float _Fade = 1.0f;

[HideInInspector]
   public bool CamTurnOff;
		[HideInInspector]
		public  float flashy;
        [HideInInspector]        
		public  float Duration = 1f;
        [HideInInspector]
		private  float Timer = 1f;
		private  String ShaderName = "CameraPlay/Thermavision";
         private Material SCMaterial;
 
 /// <summary>
 /// The material is built on first use. HideAndDontSave keeps it out of the scene and unsaved, so
 /// OnDisable has to destroy it by hand. After that, Unity's null check treats it as null, and the
 /// next access builds a new one.
 /// </summary>
 Material material
 {
  get
  {
   if (SCMaterial == null)
   {
    SCMaterial = new Material(SCShader);
    SCMaterial.hideFlags = HideFlags.HideAndDontSave;   
   }
   return SCMaterial;
  }
 }

		void OnEnable()
		{
			// Every enable restarts the fade-in from zero.
			Timer = 0f;
			
		}

		void Start()
		{
			SCShader = Shader.Find(ShaderName);
			if (!SystemInfo.supportsImageEffects)
			{
				enabled = false;
				return;
			}
		}


		void OnRenderImage(RenderTexture sourceTexture, RenderTexture destTexture)
		{
			if (SCShader != null)
			{
				TimeX += Time.deltaTime;
				// The shader time wraps back to 0 after 100 seconds.
				if(TimeX>100)TimeX= 0;
				// The curve is rebuilt every frame. For example, flashy 0.5 hits the key at 0.5
				// and gives a fade of 0.75.
				AnimationCurve animCurve = new AnimationCurve();
				animCurve.AddKey(0.0f,0.0f);
				animCurve.AddKey(0.25f,0.5f);
				animCurve.AddKey(0.5f,0.75f);
				animCurve.AddKey(0.75f,1.01f);
				animCurve.AddKey(1.0f,1.0f);
				float AnimCurveTime = animCurve.Evaluate(flashy);
				material.SetFloat( "_TimeX", TimeX);
				material.SetFloat( "_Fade", AnimCurveTime);
				material.SetVector( "_ScreenResolution",new Vector4(sourceTexture.width,sourceTexture.height,0.0f,0.0f));
				Graphics.Blit(sourceTexture, destTexture, material);
			}
			else
			{
				// Without the shader, the frame is copied through unchanged.
				Graphics.Blit(sourceTexture, destTexture);
			}
		}

		// Update is called once per frame
		void Update()
		{
			if (!CamTurnOff)
			{
             // With Duration 1 at 60 frames per second, Timer gains about 0.0167 a frame and
             // reaches full strength after one second.
             Timer += Time.deltaTime * (1.0f/Duration);
            if(Timer> 1.0f )
             {
              Timer = 1.0f;
             }  
             flashy = Timer;
           }


 
     if (CamTurnOff)
            {
          Timer -= Time.deltaTime * (1.0f/Duration);
             flashy = Timer;
             if(Timer < 0.0f )
             {
	           CameraPlay.Thermavision_Switch = false;
              Destroy(this);
             } 
           }
        
          }

		void OnDisable()
		{
			if (SCMaterial)
			{
				DestroyImmediate(SCMaterial);
			}
		}
 }
