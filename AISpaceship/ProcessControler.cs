/*
 * Runs game work on one background thread per controller and ties a game model to its logic and
 * presentation controllers. StartThread aborts any earlier thread before starting the virtual
 * ThreadForDemo body, so a restart never leaves two threads driving the same model. The player
 * subclass attaches a form presenter to a human-controlled logic controller. The genetic-algorithm
 * subclass scores genomes through a windowless presenter, then swaps in a form presenter to replay
 * the fittest genome and raises OnTaskOver. StartTask, StopTask, ReturnTask and EndTask are what
 * the interface calls.
 */
using System;
using System.Threading;
using System.Windows.Forms;

namespace AISpaceship
{
    public class ProcessControler : IDisposable
    {
        /// <summary>
        /// Shared with the logic and presentation controllers that subclasses build around it;
        /// assigned before InitResource so an override can already read it.
        /// </summary>
        protected GameModel gameModel;
        /// <summary>
        /// Null until StartThread runs and again after ExitThread, which is how ExitThread and the
        /// finalizer know whether a thread is live.
        /// </summary>
        private Thread threadForDemo;
        public ProcessControler(GameModel gm)
        {
            gameModel = gm;
            // This is a virtual call from the base constructor, so an override runs before the
            // derived constructor body and cannot rely on fields that body sets.
            InitResource();
        }

        ~ProcessControler()
        {
            if (threadForDemo != null)
                threadForDemo.Abort();
        }

        /// <summary>
        /// Body of the worker thread; with this empty base version the thread ends as soon as it
        /// starts.
        /// </summary>
        protected virtual void ThreadForDemo()
        {
        }

        public virtual void StartThread()
        {
            // Clears any previous run first, so the field always refers to the thread started
            // last.
            ExitThread();
            threadForDemo = new Thread(ThreadForDemo);
            threadForDemo.Priority = ThreadPriority.Normal;
            // A background thread does not keep the process alive, so closing the application does
            // not wait for a running game or algorithm.
            threadForDemo.IsBackground = true;
            threadForDemo.Start();
        }

        /// <summary>
        /// Needs StartThread to have run first, since it uses the current thread directly.
        /// </summary>
        public virtual void SuspendThread()
        {
            threadForDemo.Suspend();
        }

        public virtual void ResumeThread()
        {
            threadForDemo.Resume();
        }

        public virtual void ExitThread()
        {
            // The null check lets EndTask and Dispose call this repeatedly; after the first call
            // the field is null and later calls do nothing.
            if (threadForDemo != null)
            {
                threadForDemo.Abort();
                threadForDemo = null;
            }
        }

        #region IDisposable 成员

        /// <summary>
        /// Called from the base constructor; both subclasses shown leave it empty and do their
        /// setup in their own constructors.
        /// </summary>
        public virtual void InitResource()
        {
        }

        public virtual void Dispose()
        {
        }

        #endregion IDisposable 成员

        #region 与界面交互

        /// <summary>
        /// Every subclass shown overrides all four task methods; these base versions only throw.
        /// </summary>
        public virtual void StartTask()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public virtual void StopTask()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public virtual void ReturnTask()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public virtual void EndTask()
        {
            throw new Exception("The method or operation is not implemented.");
        }
        #endregion 与界面交互
    }

    public class ProcessControler_PlayGame : ProcessControler
    {
        /// <summary>
        /// Declared as the base LogicControler type but holds a LogicControler_HumanControl, which
        /// takes player input.
        /// </summary>
        protected internal LogicControler logicControler;

        public ProcessControler_PlayGame(GameModel gm, PerspectiveType pt)
            : base(gm)
        {
            // The logic controller is created first because the presenter's constructor needs it.
            logicControler = new LogicControler_HumanControl(gameModel);
            PresentationControler_WithForm_ForHuman pc = new PresentationControler_WithForm_ForHuman(gameModel, logicControler);

            perspectiveType = pt;
            // Every other perspective value falls back to the first-person form, the same one the
            // single-argument constructor asks for.
            switch (perspectiveType)
            {
                case PerspectiveType.FirstPerson:
                    pc.ProduceNewForm_FirstPerson();
                    break;
                case PerspectiveType.StaticThirdPerson:
                    pc.ProduceNewForm_StaticThirdPerson();
                    break;
                case PerspectiveType.ThirdPerson:
                    pc.ProduceNewForm_ThirdPerson();
                    break;
                case PerspectiveType.TrackThirdPerson:
                    pc.ProduceNewForm_TrackThirdPerson();
                    break;
                default:
                    pc.ProduceNewForm_FirstPerson();
                    break;
            }
            pc.InitResource();
            // The presenter is attached only after its form exists and InitResource has run, so
            // the logic controller never sees a half-built presenter.
            logicControler.PresentationControler = pc;
        }

        public ProcessControler_PlayGame(GameModel gm)
            : this(gm, PerspectiveType.FirstPerson)
        {
        }

        #region IDisposable 成员

        public override void InitResource()
        {
        }

        /// <summary>
        /// The thread is stopped before the presentation resources are released, so the game loop
        /// never runs with a released presenter.
        /// </summary>
        public override void Dispose()
        {
            ExitThread();
            if (logicControler.PresentationControler != null)
                logicControler.PresentationControler.ReleaseResource();
        }

        #endregion IDisposable 成员

        #region 与界面交互

        private PerspectiveType perspectiveType;

        public override void StartTask()
        {
            EndTask();
            StartThread();
        }

        /// <summary>
        /// Only forwards to the logic controller; the worker thread stays alive, unlike EndTask,
        /// which aborts it.
        /// </summary>
        public override void StopTask()
        {
            logicControler.StopGame();
        }

        public override void ReturnTask()
        {
            logicControler.ReturnToGame();
        }

        public override void EndTask()
        {
            ExitThread();
        }

        /// <summary>
        /// GameCycle blocks the worker thread until the game it runs returns, and then the thread
        /// ends.
        /// </summary>
        protected override void ThreadForDemo()
        {
            logicControler.StartNewGame();
            logicControler.GameCycle();
        }

        #endregion 与界面交互
    }


    /// <summary>
    /// Small fixed-size dialog form with no maximize or minimize box and no taskbar entry.
    /// </summary>
    public class MsgBox : Form
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(387, 138);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MsgBox";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "信息";
            this.ResumeLayout(false);
        }

        public MsgBox()
        {
            InitializeComponent();
        }

        public static DialogResult Show()
        {
           return   DialogResult.None;
        }
    }

    public class ProcessControler_GenAlgControl : ProcessControler
    {
        /// <summary>
        /// Typed as LogicControler_GAControl rather than the base type so a Genome can be set for
        /// the replay.
        /// </summary>
        protected internal LogicControler_GAControl logicControler;

        public ControlSequence controlSequence;
        /// <summary>
        /// Used while fitness is evaluated, so scoring runs without drawing a form.
        /// </summary>
        protected internal IPresentationControler noDemoPresentationControler;
        /// <summary>
        /// Form-backed presenter, attached only while DemoGenomeInRealWorld replays a genome.
        /// </summary>
        protected internal IPresentationControler demoPresentationControler;
        protected internal AlgorithmEngine.AbstractGenAlg genAlg;

        public ProcessControler_GenAlgControl(GameModel gm, PerspectiveType pt)
            : base(gm)
        {
            logicControler = new LogicControler_GAControl(gameModel);
            // Both presenters are initialised here in the constructor, so each thread run reuses
            // them instead of rebuilding them.
            noDemoPresentationControler = new PresentationControler_WithoutForm();
            noDemoPresentationControler.InitResource();
            var tempPc = new PresentationControler_WithForm(gameModel, logicControler);

            perspectiveType = pt;
            switch (perspectiveType)
            {
                case PerspectiveType.FirstPerson:
                    tempPc.ProduceNewForm_FirstPerson();
                    break;
                case PerspectiveType.StaticThirdPerson:
                    tempPc.ProduceNewForm_StaticThirdPerson();
                    break;
                case PerspectiveType.ThirdPerson:
                    tempPc.ProduceNewForm_ThirdPerson();
                    break;
                case PerspectiveType.TrackThirdPerson:
                    tempPc.ProduceNewForm_TrackThirdPerson();
                    break;
                default:
                    tempPc.ProduceNewForm_FirstPerson();
                    break;
            }

            demoPresentationControler = tempPc;
            demoPresentationControler.InitResource();
            // The logic controller starts on the windowless presenter, the state the algorithm
            // expects.
            logicControler.PresentationControler = noDemoPresentationControler;
        }

        public ProcessControler_GenAlgControl(GameModel gm)
            : this(gm, PerspectiveType.FirstPerson)
        {
        }

        #region IDisposable 成员

        public override void InitResource()
        {
        }

        public override void Dispose()
        {
            // Stops the thread before releasing either presenter, so an evaluation or replay does
            // not keep using a released one.
            ExitThread();

            if (noDemoPresentationControler != null)
                noDemoPresentationControler.ReleaseResource();

            if (demoPresentationControler != null)
                demoPresentationControler.ReleaseResource();
        }

        #endregion IDisposable 成员

        #region 与界面交互

        private PerspectiveType perspectiveType;
        /// <summary>
        /// Raised by genAlg_OnAlgorithmEnd once the algorithm ends.
        /// </summary>
        public event TaskOverHandler OnTaskOver;

        public override void StartTask()
        {
            EndTask();
            StartThread();
        }

        public override void StopTask()
        {
            logicControler.StopGame();
        }

        public override void ReturnTask()
        {
            logicControler.ReturnToGame();
        }

        public override void EndTask()
        {
            ExitThread();
        }

        protected override void ThreadForDemo()
        {
            var genAlgHandler = new AlgorithmEngine.GenAlgHandler_ControlGame_Sorted();//不排序不行
            // Reattaches the windowless presenter because a run aborted during a replay would
            // leave the demo presenter attached.
            logicControler.PresentationControler = noDemoPresentationControler;
            var fitnessEvaluater = new FitnessEvaluater_ForControlGame(gameModel, logicControler);
            // genAlg is reassigned on every run, so the demo methods read genomes from the latest
            // run only.
            genAlg = new AlgorithmEngine.GenAlg_SortedAndElited(genAlgHandler, fitnessEvaluater);
            genAlg.PopSize = 200;//基因组个数
            genAlg.MaxGeneration = 500;
            // Subscribed before the OnTaskOver relay, so listeners hear of the end after the
            // fittest genome has been replayed.
            genAlg.OnAlgorithmEnd += DemoFittestGenomeInRealWorld;
            genAlg.OnAlgorithmEnd += new AlgorithmEngine.DeNoParameter(genAlg_OnAlgorithmEnd);
            genAlg.Run();
        }

        private void genAlg_OnAlgorithmEnd()
        {
            if(OnTaskOver!=null)
                OnTaskOver(this);
        }

        protected void DemoFittestGenomeInRealWorld()
        {
            DemoGenomeInRealWorld(genAlg.fittestGenome);
        }

        protected void DemoUnFittestGenomeInRealWorld()
        {
            DemoGenomeInRealWorld(genAlg.unfittestGenome);
        }

        /// <summary>
        /// Swaps in the demo presenter, plays one full game driven by the given genome, then
        /// restores the windowless presenter once GameCycle returns.
        /// </summary>
        private void DemoGenomeInRealWorld(AlgorithmEngine.Genome performGenome)
        {
            //遗传算法结束后，用基因演示一次真实太空飞船行驶的过程
            logicControler.PresentationControler = demoPresentationControler;
            logicControler.Genome = performGenome;
            logicControler.StartNewGame();
            logicControler.GameCycle();
            logicControler.PresentationControler = noDemoPresentationControler;
        }

        #endregion 与界面交互

        public delegate void TaskOverHandler(ProcessControler sender);
    }
}
