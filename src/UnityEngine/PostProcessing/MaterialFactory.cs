/*
 * Lazily creates and caches one Material per shader name, and destroys them all on Dispose.
 */
namespace UnityEngine.PostProcessing
{
    using System;
    using System.Collections.Generic;

    public sealed class MaterialFactory : IDisposable
    {
        Dictionary<string, Material> m_Materials;

        public MaterialFactory()
        {
            m_Materials = new Dictionary<string, Material>();
        }

        public Material Get(string shaderName)
        {
            Material material;
            if (!m_Materials.TryGetValue(shaderName, out material))
            {
                // An unknown shader name throws ArgumentException and nothing is cached.
                var shader = Shader.Find(shaderName);
                if (shader == null)
                    throw new ArgumentException(string.Format("Shader not found ({0})", shaderName));

                material = new Material(shader);
                // Names the material after the text following the last slash, so "Hidden/Post
                // FX/Bloom" gives "PostFX - Bloom"; a name without a slash is used whole.
                material.name = string.Format("PostFX - {0}", shaderName.Substring(shaderName.LastIndexOf("/") + 1));
                material.hideFlags = HideFlags.DontSave;
                m_Materials.Add(shaderName, material);
            }

            return material;
        }

        public void Dispose()
        {
            // After the clear, a later Get builds fresh materials.
            foreach (var mat in m_Materials.Values)
                GraphicsUtils.Destroy(mat);

            m_Materials.Clear();
        }
    }
}
