using Telerik.WinControls.UI;

using ZennoNor.Gallalix;

namespace ZennoNor.MeltaLia
{
    /// <summary>
    /// Base form of the scene response editors that MeltaLiaManager.GetResponseEditor hands out.
    /// The host gives it the scene and the member with SetMember, shows it as a dialog and, when
    /// it closes with OK, calls SaveResponse to write the choice into the member.
    /// </summary>
    public class SceneResponseEditor : RadForm
    {
        protected Scene _scene;
        protected SceneMember _member;

        /// <summary>
        /// Call before the form is shown: the editors read the member when they load.
        /// </summary>
        public void SetMember(Scene scene, SceneMember member)
        {
            _scene = scene;
            _member = member;
        }

        /// <summary>
        /// Writes the editor's choice into the member; the base has nothing to write.
        /// </summary>
        public virtual void SaveResponse()
        {
        }
    }
}
