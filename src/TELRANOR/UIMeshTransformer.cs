/*
 * Base for UI mesh effects that remap vertices one at a time: on each mesh rebuild,
 * OnPreprareModifying runs once, then every vertex of the triangle stream goes through
 * TransformVertex.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace TELRANOR
{
    public abstract class UIMeshTransformer : BaseMeshEffect
    {
        /// <summary>
        /// Reused on every rebuild so no new list is allocated per mesh.
        /// </summary>
        private List<UIVertex> verts = new List<UIVertex>();

        public override void ModifyMesh(VertexHelper vh)
        {
            if (!this.IsActive())
                return;

            this.OnPreprareModifying();
            vh.GetUIVertexStream(verts);
            for (int i = 0; i < verts.Count; ++i)
            {
                verts[i] = this.TransformVertex(verts[i]);
            }
            // The vertices come out as a plain triangle list, so the mesh is rebuilt from that
            // list rather than edited in place.
            vh.Clear();
            vh.AddUIVertexTriangleStream(verts);
        }

        protected virtual void OnPreprareModifying() { }
        protected abstract UIVertex TransformVertex(UIVertex v);
    }
}
