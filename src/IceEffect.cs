/*
 * Plays a freeze effect on an enemy. ShowIceEffect waits 0.85 s, shows frameGO and steps its
 * skinned meshes through the textures materials while locking the rigidbody, then hides the real
 * meshes and shows freezeEffect. CloseIceEffect runs the textures backwards, shows the real meshes
 * again, hides frameGO and freezeEffect, and returns the enemy to Idle with physics back on.
 * disappear reuses the renderers that wait stored in meshRenderer, so a show has to run before a
 * close.
 */
using UnityEngine;
using System.Collections;

public class IceEffect : MonoBehaviour {
    public GameObject freezeEffect;
    public Material[] textures;
    public Material material;
    public SkinnedMeshRenderer[] m_skinnedMeshRenderer;
    public MeshRenderer[] m_meshRender;
    public GameObject frameGO;
    private Enemy enemy;
    private SkinnedMeshRenderer[] meshRenderer;
    private bool create = false;
    private bool isShow = false;
    private float waitTime;

	// Use this for initialization
	void Start () {
       enemy = this.gameObject.GetComponent<Enemy>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnEnable()
    {
        // Pooled enemies start without the frozen look (Enemy.OnEnable hides the frame and shows the
        // meshes) and with a free body even if they were disabled while frozen.
        freezeEffect.SetActive(false);
        rigidbody.isKinematic = false;
    }

    void OnDisable()
    {
        StopCoroutine("wait");
    }

    /// <summary>
    /// Toggles the GameObjects that hold the enemy's own renderers; false hides the model while the
    /// frame stands in for it.
    /// </summary>
    public void meshSHow(bool isShow)
    {
        for(int i=0;i<m_skinnedMeshRenderer.Length;++i)
        {
            m_skinnedMeshRenderer[i].gameObject.SetActive(isShow);
        }

        for(int i=0;i<m_meshRender.Length;++i)
        {
            m_meshRender[i].gameObject.SetActive(isShow);
        }
    }



    public void ShowIceEffect(float t)
    {
        StartCoroutine(wait(t));

    }

    IEnumerator wait(float time)
    {
        yield return new WaitForSeconds(0.85f);
        frameGO.SetActive(true);
        meshRenderer = frameGO.GetComponentsInChildren<SkinnedMeshRenderer>();
        for(int n=0;n<meshRenderer.Length;++n)
        {
            meshRenderer[n].material = material;
        }
        StartCoroutine(show());
    }

    IEnumerator show()
    {

        // Each texture shows for 0.045 s, so with 8 textures the freeze-in ends about 0.85 + 8 ×
        // 0.045 = 1.21 s after ShowIceEffect.
        for (int i = 0; i < textures.Length; i++) 
        {
            for(int j=0;j<meshRenderer.Length;++j)
            {
                if(meshRenderer[j])
                    meshRenderer[j].material = textures[i];
            }
            
            yield return new WaitForSeconds(0.045f);
            enemy.rigidbody.isKinematic=true;

        }
            meshSHow(false);
        
        freezeEffect.SetActive(true);  
        if(!rigidbody.isKinematic)
        {
        }
    }

    public void CloseIceEffect()
    {
        if(!frameGO)
        {
            return;
        }

        StartCoroutine(disappear());
    }

    IEnumerator disappear()
    {
        meshSHow(true);

        // Walks textures from last to first at 0.06 s each, so the freeze plays back in reverse.
        for(int i=0;i<textures.Length;++i)
        {
            for(int j=0;j<meshRenderer.Length;++j)
            {
                meshRenderer[j].material = textures[textures.Length-1-i];
            }

            yield return new WaitForSeconds( 0.06f);
        }

        frameGO.SetActive(false);
        freezeEffect.SetActive(false);
        enemy._StateEnum = Enemy.StateEnum.Idle;
        enemy.rigidbody.isKinematic = false;

    }

}
