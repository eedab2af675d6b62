/*
 * At Start, gives this object's renderer its own copy of its shared material with the configured
 * render queue, and destroys that copy in OnDestroy.
 */
using UnityEngine;

public class SetRenderQueue : MonoBehaviour
{
    public int renderQueue = 3000;

    private Material mMat;

    void Start ()
    {
		Renderer renderer = GetComponent<Renderer>();
		
		if(renderer == null)
		{
			ParticleSystem particlesystem = GetComponent<ParticleSystem>();
			
			if(particlesystem != null)
			{
				renderer = particlesystem.GetComponent<Renderer>();	
			}
		}
		
        if (renderer != null)
        {
            // Copying leaves every other renderer that uses the shared material on its own queue.
            mMat = new Material(renderer.sharedMaterial);
            mMat.renderQueue = renderQueue;
            renderer.material = mMat;
        }
    }
	
    void OnDestroy()
    {
        if (mMat != null)
        {
            Destroy(mMat);
        }
    }

}
