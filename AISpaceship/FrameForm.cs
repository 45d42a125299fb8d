/*
 * Lets the user pick a camera perspective, then drives a ProcessControler with Start, Pause,
 * Resume and End while the label shows the state. Start builds a new GameModel and runner only
 * when none exists or the chosen perspective differs from the runner's, disposing the old runner
 * first; otherwise it restarts the same one. The other buttons do nothing until a runner exists,
 * and closing the form disposes it.
 */
using System;
using System.Windows.Forms;

namespace AISpaceship
{
    /// <summary>
    /// The game window of both menu buttons: true runs the AI demo, false the player mode.
    /// </summary>
    public partial class FrameForm : Form
    {
        /// <summary>
        /// Fixed at construction; decides which runner class butStart_Click builds.
        /// </summary>
        private readonly bool isGenAlgControl;
        private ProcessControler processControler;
        /// <summary>
        /// Perspective the current runner was built with; it counts only while processControler is
        /// non-null, since a null runner forces a rebuild anyway.
        /// </summary>
        private PerspectiveType processPerspective;

        public FrameForm(bool genAlgControl)
        {
            InitializeComponent();
            isGenAlgControl = genAlgControl;
            Text = genAlgControl ? "人工智能演示" : "玩家模式演示";
        }

        /// <summary>
        /// If none of the three tested radios is checked, the result is FirstPerson.
        /// </summary>
        private PerspectiveType ChosenPerspective()
        {
            if (radStaticThirdPerson.Checked)
                return PerspectiveType.StaticThirdPerson;
            if (radThirdPerson.Checked)
                return PerspectiveType.ThirdPerson;
            if (radTrackThirdPerson.Checked)
                return PerspectiveType.TrackThirdPerson;
            return PerspectiveType.FirstPerson;
        }

        /// <summary>
        /// A runner is built for the chosen perspective, again when the perspective changed.
        /// </summary>
        private void butStart_Click(object sender, EventArgs e)
        {
            PerspectiveType pt = ChosenPerspective();
            // Example: after a FirstPerson run, choosing ThirdPerson and pressing Start gives pt
            // != processPerspective, so the old runner is disposed and a new one with a fresh
            // GameModel replaces it.
            if (processControler == null || pt != processPerspective)
            {
                if (processControler != null)
                    processControler.Dispose();
                GameModel gm = new GameModel();
                if (isGenAlgControl)
                {
                    ProcessControler_GenAlgControl pc = new ProcessControler_GenAlgControl(gm, pt);
                    pc.OnTaskOver += ProcessControler_OnTaskOver;
                    processControler = pc;
                }
                else
                    processControler = new ProcessControler_PlayGame(gm, pt);
                processPerspective = pt;
            }
            labState.Text = "运行中";
            // A pause left from the last run would hold the new one.
            processControler.ReturnTask();
            processControler.StartTask();
        }

        /// <summary>
        /// Raised on the worker thread once the replay has ended.
        /// </summary>
        private void ProcessControler_OnTaskOver(ProcessControler sender)
        {
            // BeginInvoke queues the label change on the UI thread without blocking the worker.
            BeginInvoke(new MethodInvoker(delegate { labState.Text = "演示结束"; }));
        }

        private void butStop_Click(object sender, EventArgs e)
        {
            if (processControler != null)
            {
                processControler.StopTask();
                labState.Text = "已暂停";
            }
        }

        private void butReturn_Click(object sender, EventArgs e)
        {
            if (processControler != null)
            {
                processControler.ReturnTask();
                labState.Text = "运行中";
            }
        }

        private void butEnd_Click(object sender, EventArgs e)
        {
            if (processControler != null)
            {
                processControler.EndTask();
                labState.Text = "已结束";
            }
        }

        private void FrameForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (processControler != null)
                processControler.Dispose();
        }
    }
}
