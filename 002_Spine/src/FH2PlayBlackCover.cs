/*
 * Switches between two scene objects behind a mask. Awake takes the tweener in group 1 and the one
 * in group 2, hooks their finish events, and caches this object's renderer as the mask.
 * ChangeScene records the render queues and sorting orders of both scenes' renderers, divides
 * their material queues and plays the first tween. When that tween ends the scenes swap activity
 * and the second tween plays; its end reverts every recorded renderer. Disabling the component
 * also reverts them.
 */
using UnityEngine;
using System;

public class FH2PlayBlackCover : MonoBehaviour
{
	/// <summary>
	/// Holds one RenderQueueData per renderer and leaves a null slot for the mask renderer, so the
	/// mask is never changed.
	/// </summary>
	public class RecordRenderersQueueData
	{
		RenderQueueData[] renderQueueDatas;

		public RecordRenderersQueueData(Renderer[] renderers, Renderer maskRenderer)
		{
			renderQueueDatas = new RenderQueueData[renderers.Length];
			for (int i = 0; i < renderers.Length; i++)
			{
                if (renderers[i] != maskRenderer)
				    renderQueueDatas[i] = new RenderQueueData(renderers[i])   ;
			}

		}

		/// <summary>
		/// Skips nulls, which covers the mask's empty slot.
		/// </summary>
		public void SetRenderQueues(int queue)
		{
            if (renderQueueDatas == null)
                return;

			for (int i = 0; i < renderQueueDatas.Length; i++)
			{
				if (renderQueueDatas[i] != null)
					renderQueueDatas[i].SetRenderQueue(queue);
			}
		}

		public void RevertRenderQueues()
		{
            if (renderQueueDatas == null)
                return;

            for (int i = 0; i < renderQueueDatas.Length; i++)
            {
                if (renderQueueDatas[i] != null)
                    renderQueueDatas[i].RevertRenderQueue();
            }
		}
	}

	/// <summary>
	/// Snapshot of one renderer's material queues and sorting order, taken at construction, so a
	/// revert restores those values even after several changes.
	/// </summary>
	public class RenderQueueData
	{
		public Renderer renderer;
		public int[] originalQueues;
        public int OrderinLayer;
		int materialCount;


		public RenderQueueData(Renderer ren)
		{
			renderer = ren;
			// Reads queues from sharedMaterials; a null material slot keeps queue 0.
			materialCount = renderer.sharedMaterials.Length;
			originalQueues = new int[materialCount];

			for (int i = 0; i < materialCount; i++)
			{
                if (renderer.sharedMaterials[i] != null)
				    originalQueues[i] = renderer.sharedMaterials[i].renderQueue;
			}

            OrderinLayer = ren.sortingOrder;
		}

		/// <summary>
		/// queue must be nonzero. With queue 3, an original queue of 3000 becomes 1000, and the
		/// sorting order gains 3 / 100 = 0, so it stays unchanged.
		/// </summary>
		public void SetRenderQueue(int queue)
		{
            if (renderer == null)
                return;
			for (int i = 0; i < materialCount; i++)
			{
                // Reading renderer.materials gives this renderer its own material instances, and
                // materials with a StencilMask pass keep their queue. The indexing assumes the
                // renderer still has at least materialCount materials.
                if (renderer.materials[i] != null && renderer.materials[i].FindPass("StencilMask") == -1)
				    renderer.materials[i].renderQueue = originalQueues[i] / queue;
			}
            renderer.sortingOrder = queue / 100 + OrderinLayer;
		}

        /// <summary>
        /// Restores the recorded queues and sorting order and skips StencilMask materials, as
        /// SetRenderQueue does.
        /// </summary>
        public void RevertRenderQueue()
        {
            if (renderer == null)
                return;
            for (int i = 0; i < materialCount; i++)
            {
                if (renderer.materials[i] != null && renderer.materials[i].FindPass("StencilMask") == -1)
                    renderer.materials[i].renderQueue = originalQueues[i];
            }

            renderer.sortingOrder = OrderinLayer;
        }

	}

	GameObject _sceneA;
	GameObject _sceneB;
	UITweener _tw1;
	UITweener _tw2;
	/// <summary>
	/// Divisor passed to SetRenderQueues; see RenderQueueData.SetRenderQueue.
	/// </summary>
	int _renderQueue = 3;

	void Awake()
	{
		UITweener[] ts = GetComponentsInChildren<UITweener>();
		if (ts != null)
		{
			foreach (UITweener t in ts)
			{
				// If several tweeners share a group, the last one found wins. ChangeScene needs a
				// group 1 tweener, and onFinished needs a group 2 one.
				if (t.tweenGroup == 1)
				{
					_tw1 = t;
					EventDelegate.Add(_tw1.onFinished, onFinished);
				}

				if (t.tweenGroup == 2)
				{
					_tw2 = t;

					EventDelegate.Add(_tw2.onFinished, HideMask);
				}
			}
		}

        // Excluded from the records so the mask's own queue is left as it is.
        maskRenderer = GetComponent<Renderer>();
	}

	/// <summary>
	/// Holds two entries after ChangeScene, scene A then scene B. It is null before the first call,
	/// which makes ShowMask and OnDisable do nothing.
	/// </summary>
	RecordRenderersQueueData[] records;
    Renderer maskRenderer;

    public void ChangeScene(GameObject sceneA, GameObject sceneB)
	{

		_sceneA = sceneA;
		_sceneB = sceneB;

		// Passing true includes inactive objects, so renderers of a scene not yet shown are
		// captured too.
		Renderer[] sceneARenderer = _sceneA.GetComponentsInChildren<Renderer>(true);
		Renderer[] sceneBRenderer = _sceneB.GetComponentsInChildren<Renderer>(true);
		records = new RecordRenderersQueueData[2];
        records[0] = new RecordRenderersQueueData(sceneARenderer, maskRenderer);
        records[1] = new RecordRenderersQueueData(sceneBRenderer, maskRenderer);
	
		// Must follow the building of records, since ShowMask acts only on them.
		ShowMask();

		_tw1.ResetToBeginning();
		_tw1.Play(true);
	}


	/// <summary>
	/// Runs when the group 1 tween ends: swaps which scene is active, then starts the group 2
	/// tween, whose end calls HideMask.
	/// </summary>
	void onFinished()
	{
		// Without both scenes the second tween never starts, so HideMask is not reached this way.
		if (_sceneB == null || _sceneA == null)
			return;

		_sceneB.SetActive(true);
		_sceneA.SetActive(false);

		_tw2.ResetToBeginning();
		_tw2.Play(true);
	}

	public void ShowMask()
	{
		if (records != null)
		{
			// Reverting first keeps repeated calls from compounding; without it a 3000 queue would
			// go to 1000 and then to 333.
			Array.ForEach<RecordRenderersQueueData>(records, r =>
			{
				r.RevertRenderQueues();
				r.SetRenderQueues(_renderQueue);
			}
			);
		}
	}

	public void HideMask()
	{
        OnDisable();
	}


    /// <summary>
    /// Unity calls this when the component or its object is disabled, so the queues are restored
    /// even if the second tween never finishes.
    /// </summary>
    void OnDisable()
    {
        if (records != null)
        {
            Array.ForEach<RecordRenderersQueueData>(records, r =>
            {
                r.RevertRenderQueues();
            }
            );
        }
    }


}
