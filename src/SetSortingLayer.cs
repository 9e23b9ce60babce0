/*
 * Applies a sorting layer name and order to one renderer on this object, chosen by type: a plain
 * Renderer, the Renderer on the ParticleSystem's object, or a TrailRenderer.
 */
using UnityEngine;

public class SetSortingLayer : MonoBehaviour {

    public SortingLayerType type;
    public string sortingLayerName;
    public int sortingOrder;

    /// <summary>
    /// Start applies the settings once; Refresh is public so they can be reapplied after the fields
    /// change.
    /// </summary>
    void Start() {
        Refresh();
    }

    public void Refresh() {
        TrailRenderer trail;

        switch ( type ) {
            case SortingLayerType.Mesh:
                GetComponent<Renderer>().sortingLayerName = sortingLayerName;
                GetComponent<Renderer>().sortingOrder = sortingOrder;
                break;
            case SortingLayerType.Particle:
                // The ParticleSystem is looked up first and the Renderer on its GameObject is set,
                // since that renderer draws the particles.
                GetComponent<ParticleSystem>().GetComponent<Renderer>().sortingLayerName = sortingLayerName;
                GetComponent<ParticleSystem>().GetComponent<Renderer>().sortingOrder = sortingOrder;
                break;
            case SortingLayerType.Trail:
                trail = GetComponent<TrailRenderer>();
                trail.sortingLayerName = sortingLayerName;
                trail.sortingOrder = sortingOrder;
                break;
        }
    }

    public enum SortingLayerType {
        Mesh, Particle, Trail
    }
}
