/*
 * Scrolls a material's textures by adding the rate times the frame time to a running offset. At
 * 0.05 per second along x, the offset reaches 0.5 after 10 seconds.
 */
using UnityEngine;

public class MovingTilesTexture : MonoBehaviour
{
   public Vector2 uvAnimationRate = new Vector2( 0.05f, 0.0f );
   public string textureName = "_MainTex";
   public string textureName2 = "_SpecMap";
   public int materialIndex; 

   Vector2 uvOffset = Vector2.zero;

   void LateUpdate()
   {
       // The offset advances even while the renderer is off, so re-enabling it shows the current
       // position.
       uvOffset += (uvAnimationRate * Time.deltaTime);
       if(GetComponent<Renderer>().enabled)
       {
               // Both named texture properties of the material at materialIndex get the same
               // offset.
               GetComponent<Renderer>().materials[materialIndex].SetTextureOffset(textureName, uvOffset);
               GetComponent<Renderer>().materials[materialIndex].SetTextureOffset(textureName2, uvOffset);

       }
   }
}
