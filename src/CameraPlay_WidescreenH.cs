/*
 * Fades a full-screen widescreen shader effect in and out, tinted by ColorFade. While CamTurnOff
 * is false, Update raises Timer from 0 toward 1 at 1/Duration per second; while it is true, Update
 * lowers it. flashy carries that value to OnRenderImage, which passes it to the shader along with
 * the colour, a wrapping time and the source size. When the fade-out drops below 0, the component
 * clears CameraPlay.WidescreenH_Switch and destroys itself.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
 public class CameraPlay_WidescreenH : MonoBehaviour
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
		private  String ShaderName = "CameraPlay/WidescreenH";
         private Material SCMaterial;
    	[HideInInspector]
		public Color	ColorFade	= new Color(0,0,0,1);
 
 /// <summary>
 /// The material is created lazily and hidden from saving, so OnDisable must free it. A later
 /// access after that rebuilds it.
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
			Timer = 0f;
			
		}

		void Start()
		{
			// The shader is looked up by name at Start. Without image-effect support, the
			// component disables itself and never renders.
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
				if(TimeX>100)TimeX= 0;
				// The three keys lie on the line fade = flashy, so flashy 0.5 gives 0.5.
				AnimationCurve animCurve = new AnimationCurve();
				animCurve.AddKey(0.0f,0.0f);
				animCurve.AddKey(0.5f,0.5f);
				animCurve.AddKey(1.0f,1.0f);
				float AnimCurveTime = animCurve.Evaluate(flashy);
				material.SetFloat( "_TimeX", TimeX);
				material.SetFloat( "_Fade", AnimCurveTime);
				material.SetColor("_ColorFade", ColorFade);
				material.SetVector( "_ScreenResolution",new Vector4(sourceTexture.width,sourceTexture.height,0.0f,0.0f));
				Graphics.Blit(sourceTexture, destTexture, material);
			}
			else
			{
				Graphics.Blit(sourceTexture, destTexture);
			}
		}

		// Update is called once per frame
		void Update()
		{
			if (!CamTurnOff)
			{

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
             // Timer below zero ends the fade-out. Destroying the component runs OnDisable, which
             // also frees the material.
             if(Timer < 0.0f )
             {
	           CameraPlay.WidescreenH_Switch = false;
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
