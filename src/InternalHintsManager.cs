/*
 * Periodically marks plane objects in the current scene with a particle effect as a hint. Update
 * adds up frame time, and once per IterationDuration it calls IterationEnds. IterationEnds looks
 * up the descriptor for SourceGraph's current scene node and keeps the plane objects that resolve
 * through ComponentManager and are visible and enabled. It then trims them at random to
 * ShowMaxParticlesInOneIteration and spawns the named global particle at each one.
 * UpdateDescriptorsFromSource keeps the descriptor list in step with the graph's scene nodes.
 * Start turns the whole cycle off for Expert profiles.
 */
using System.Collections.Generic;
using static RandomGenerators;
using UnityEngine;

public class InternalHintsManager : MonoSingleton<InternalHintsManager>
{
    [SerializeField]
    private SceneDefinitionGraph _sourceGraph = null;

    [SerializeField]
    private bool _internalHintsActive = true;

    [SerializeField]
    private float _iterationDuration = 10.0f;

    [SerializeField]
    private string _internalHintGlobalParticleName = "glint";

    [SerializeField]
    private int _showMaxParticlesInOneIteration = 3;

    /// <summary>
    /// One descriptor per scene node is expected, since the lookup returns the first match and
    /// IterationEnds ignores any later duplicates.
    /// </summary>
    [SerializeField]
    private List<InternalHintDescriptor> _internalHintsDescriptors = new List<InternalHintDescriptor>();

    public bool InternalHintsActive
    {
        get { return _internalHintsActive; }
        set { _internalHintsActive = value; }
    }

    public float IterationDuration
    {
        get { return _iterationDuration; }
        // Clamped to at least 1 second of accumulated time, so setting 0.2 stores 1.
        set { _iterationDuration = Mathf.Max(1.0f, value); }
    }

    public string InternalHintGlobalParticleName
    {
        get { return _internalHintGlobalParticleName; }
        set
        {
            if (value == null)
                return;

            _internalHintGlobalParticleName = value;
        }
    }

    public int ShowMaxParticlesInOneIteration
    {
        get { return _showMaxParticlesInOneIteration; }
        // At least one particle per iteration, so setting 0 or a negative value stores 1.
        set { _showMaxParticlesInOneIteration = Mathf.Max(1, value); }
    }

    public SceneDefinitionGraph SourceGraph
    {
        get { return _sourceGraph; }
        set { _sourceGraph = value; }
    }

    public List<InternalHintDescriptor> InternalHintsDescriptors
    {
        get
        {
            // Created lazily so callers never get a null list.
            if (_internalHintsDescriptors == null)
                _internalHintsDescriptors = new List<InternalHintDescriptor>();

            return _internalHintsDescriptors;
        }
        set { _internalHintsDescriptors = value; }
    }

    /// <summary>
    /// Time since the last iteration. Update resets it to 0 rather than subtracting the duration,
    /// so any overshoot is dropped: with duration 10 and elapsed 10.03, the next count starts from
    /// 0.
    /// </summary>
    private float _timeElapsed = 0.0f;

    public float TimeElapsed
    {
        get { return _timeElapsed; }
        set { _timeElapsed = Mathf.Max(0.0f, value); }
    }

    /// <summary>
    /// Scratch list that IterationEnds reuses for one iteration's candidates. It is cleared at the
    /// start of each run, so its contents only mean something during that call.
    /// </summary>
    private List<PlaneObject> _planeObjectList = new List<PlaneObject>();

    private List<PlaneObject> PlaneObjectList
    {
        get
        {
            if (_planeObjectList == null)
                _planeObjectList = new List<PlaneObject>();

            return _planeObjectList;
        }

        set { _planeObjectList = value; }
    }

    public override void Update()
    {
        // While inactive the timer is frozen, not reset, so reactivating resumes from the stored
        // elapsed time.
        if (InternalHintsActive == false)
            return;

        TimeElapsed += Time.deltaTime;

        if (TimeElapsed >= IterationDuration)
        {
            TimeElapsed = 0.0f;

            IterationEnds();
        }
    }


    public override void Start()
    {
        // Overrides the serialized flag each time Start runs: Expert profiles get no internal
        // hints and every other difficulty gets them. A later change to the profile's difficulty
        // is not seen here.
        if	(ProfileManager.Instance.ActiveProfile.PlayerDifficulty  == ProfileDifficultyEnum.Expert)
            InternalHintsActive = false;
        else 
            InternalHintsActive = true;
    }

    private void IterationEnds()
    {
        if (SourceGraph == null)
            return;

        SceneDefinitionGraphNode sceneDefGraphNode = SourceGraph.CurrentSceneDefinitionNode;

        // Matches by node with ==, so only descriptors built for the current node produce hints.
        InternalHintDescriptor hintDesc = FindInternalHintDescByGraphNode(sceneDefGraphNode);

        if (hintDesc == null)
            return;

        if (hintDesc.PlaneObjectsList.Count == 0)
            return;

        PlaneObjectList.Clear();

        PlaneObject hintPO = null;

        foreach (PlaneObject po in hintDesc.PlaneObjectsList)
        {
            if (po == null)
                continue;

            // The stored entry supplies only its ArchitectureComponentID; the live object returned
            // through hintPO is what gets filtered and shown.
            if (ComponentManager.RetrievePlaneObject(po.ArchitectureComponentID, out hintPO) == false)
                continue;

            // All four checks must pass. A hidden or disabled object, a disabled layer or an
            // invisible layer each excludes the object for this iteration.
            if (hintPO.PlaneObjectHidden == true)
                continue;

            if (hintPO.PlaneObjectEnabled == false)
                continue;

            if (hintPO.LayerEnabled == false)
                continue;

            if (hintPO.LayerVisible == false)
                continue;

            PlaneObjectList.Add(hintPO);
        }

        // Drops random entries until the cap is met. For example, 5 candidates with a cap of 3
        // loses two, each at an index drawn from MultipurposeRandomGenerator over the current
        // count, so the survivors vary between iterations.
        while (PlaneObjectList.Count > ShowMaxParticlesInOneIteration)
        {
            PlaneObjectList.RemoveAt(MultipurposeRandomGenerator.Next(0, PlaneObjectList.Count));
        }

        foreach (PlaneObject targetPO in PlaneObjectList)
        {
            // Objects with a customized box collider get the particle at the transform position
            // plus CustomBoxColliderOffset cast to Vector3; others use the transform position
            // alone.
            if (targetPO.CustomizedBoxCollider)
            {
                Vector3 position = targetPO.transform.position + (Vector3)targetPO.CustomBoxColliderOffset;

                GlobalParticleManager.Instance.ShowGlobalParticle(InternalHintGlobalParticleName, position);
            }
            else
            {
                GlobalParticleManager.Instance.ShowGlobalParticle(InternalHintGlobalParticleName, targetPO.transform.position);
            }
        }
    }

    /// <summary>
    /// Syncs descriptors with the graph. It first drops null descriptors and null plane-object
    /// entries, then drops descriptors whose node is not a scene node of SourceGraph (including
    /// those with a null node). Finally it appends a new descriptor for each scene node that has
    /// none; existing descriptors keep their plane-object lists.
    /// </summary>
    public void UpdateDescriptorsFromSource()
    {
        if (SourceGraph == null)
            return;
        
        ClearNulls();
        
        for (int i = 0; i < InternalHintsDescriptors.Count; i++)
        {
            if (ContainsInSourceNode(InternalHintsDescriptors[i].SceneDefGraphNode) == false)
            {
                InternalHintsDescriptors.RemoveAt(i);
                // Steps back so the element shifted into slot i is checked too.
                i--;
            }
        }

        foreach (BaseGraphNode baseGraphNode in SourceGraph.NodesList)
        {
            SceneDefinitionGraphNode sceneDefGraphNode = baseGraphNode as SceneDefinitionGraphNode;

            if (sceneDefGraphNode == null)
                continue;

            InternalHintDescriptor hintDesc = FindInternalHintDescByGraphNode(sceneDefGraphNode);

            if (hintDesc == null)
                InternalHintsDescriptors.Add(new InternalHintDescriptor(sceneDefGraphNode));
        }
    }

    /// <summary>
    /// Linear search returning the first descriptor whose SceneDefGraphNode equals from, or null
    /// when none does.
    /// </summary>
    private InternalHintDescriptor FindInternalHintDescByGraphNode(SceneDefinitionGraphNode from)
    {
        foreach (InternalHintDescriptor desc in InternalHintsDescriptors)
        {
            if (desc.SceneDefGraphNode == from)
                return desc;
        }

        return null;
    }

    /// <summary>
    /// A null node or a missing graph counts as not contained. Nodes that are not scene nodes cast
    /// to null and never match a non-null argument.
    /// </summary>
    private bool ContainsInSourceNode(SceneDefinitionGraphNode sceneNode)
    {
        if (sceneNode == null)
            return false;

        if (SourceGraph == null)
            return false;

        foreach (BaseGraphNode baseGraphNode in SourceGraph.NodesList)
        {
            SceneDefinitionGraphNode sceneDefGraphNode = baseGraphNode as SceneDefinitionGraphNode;

            if (sceneDefGraphNode == sceneNode)
                return true;
        }

        return false;
    }

    /// <summary>
    /// Out-of-range indices are ignored instead of throwing.
    /// </summary>
    public void RemoveDescriptorAtIndex(int index)
    {
        if (index < 0)
            return;

        if (index >= InternalHintsDescriptors.Count)
            return;

        InternalHintsDescriptors.RemoveAt(index);
    }

    /// <summary>
    /// Removes null descriptors and null entries in each descriptor's PlaneObjectsList. The index
    /// steps back after each removal so consecutive nulls are all caught, e.g. [A, null, null, B]
    /// becomes [A, B].
    /// </summary>
    public void ClearNulls()
    {
        for (int i = 0; i < InternalHintsDescriptors.Count; i++)
        {
            if (InternalHintsDescriptors[i] == null)
            {
                InternalHintsDescriptors.RemoveAt(i);
                i--;
            }
            else
            {
                for (int j = 0; j < InternalHintsDescriptors[i].PlaneObjectsList.Count; j++)
                {
                    if (InternalHintsDescriptors[i].PlaneObjectsList[j] == null)
                    {
                        InternalHintsDescriptors[i].PlaneObjectsList.RemoveAt(j);
                        j--;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Logs one message with a line per non-null descriptor: "IX:", its index, the node name and
    /// the SceneID. The index is the list position, so skipped nulls leave gaps.
    /// </summary>
    public void WriteNamesOfDescriptors()
    {
        string NameToPrint = string.Empty;
        for (int i = 0; i < InternalHintsDescriptors.Count; i++)
        {
            if (InternalHintsDescriptors[i] != null)
                NameToPrint = NameToPrint + "IX:" + i + " " + InternalHintsDescriptors[i].SceneDefGraphNode.name
                    + " " + InternalHintsDescriptors[i].SceneDefGraphNode.SceneID + "\n";
        }

        Debug.Log(NameToPrint);
    }

}
