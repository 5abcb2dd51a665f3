/*
 * Keeps child particle systems and meshes of a panel drawing at the panel's render queue and
 * scales particle start sizes. LateUpdate gives an empty panel one draw call, then reacts only
 * when the panel's starting render queue changes: it collects child particle systems, records
 * their original start sizes and calls UpdateParticle. Setting ParticleScale reuses the last
 * collected list.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(UIPanel))]
public class UIParticleRender : MonoBehaviour
{
	public int renderQueue;
	public float defaultStartSize;
	
	private UIPanel targetPanel;
	private ParticleSystem[] particleSysList;
	private Dictionary<ParticleSystem, float> defaultParticleStartSize = new Dictionary<ParticleSystem, float>();//to record default Start size
	public float particleScale =1.0f;
	
	public float ParticleScale
	{
		get
		{
			return particleScale;
		}
		set
		{
			particleScale = value;
			// Does nothing until LateUpdate has filled the particle list.
			UpdateParticle(true);
		}
	}
	
	void LateUpdate()
	{	
		if(targetPanel == null)
			targetPanel = gameObject.GetComponent<UIPanel>();
		
		if(targetPanel.drawCalls.size == 0)
		{
			UIDrawCall dc = UIDrawCall.Create(targetPanel, null, null, null);
			targetPanel.drawCalls.Add(dc);
			dc.panel = targetPanel;
		}
		
		// A starting queue that stays at 3000 skips the rest of the frame; a move to 3100
		// reapplies everything.
		if(renderQueue == targetPanel.startingRenderQueue)
			return;
		renderQueue = targetPanel.startingRenderQueue;
		
		particleSysList = gameObject.GetComponentsInChildren<ParticleSystem>();
		// Default sizes are captured only once per particle system, so later scaling multiplies the
		// original sizes rather than already scaled ones; one added later gets its own.
		for(int i=0;i<particleSysList.Length;i++)
		{
			ParticleSystem particle = particleSysList[i];
			if(particle != null && !defaultParticleStartSize.ContainsKey(particle))
				defaultParticleStartSize[particle] = particle.startSize;
		}
		UpdateParticle();
	}
	
	private void UpdateParticle(bool onlyScale = false)
	{
		if(particleSysList == null)
			return;
		
		for(int i=0; i<particleSysList.Length; i++)
		{
			ParticleSystem particle = particleSysList[i];
			if(particle == null)
				continue;
			
			// With a recorded size of 2 and scale 0.5 this gives 1, whatever the current size is.
			particle.startSize = defaultParticleStartSize[particle] * particleScale;
			if(onlyScale)
				continue;
			particle.renderer.material.renderQueue = renderQueue;
		}
		// Meshes get the queue even when onlyScale is true.
		MeshRenderer[] meshRenderer = gameObject.GetComponentsInChildren<MeshRenderer>();

		
		for(int i=0; i<meshRenderer.Length;i++)
		{
			MeshRenderer mesh = meshRenderer[i];
			if(mesh == null)
				continue;
			mesh.material.renderQueue = renderQueue;
		}
	}
}
