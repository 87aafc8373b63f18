/*
 * Shows a WPF View3D inside a Windows Forms window through an ElementHost docked to fill the form,
 * handing it the model rectangle and the floor, riser, stairs and void lists. View3D receives this
 * form so it can call CallBack, which forwards a "Click" with its ids to the delegate stored by
 * SetCallback. Closing the form sends "FormClosing" through the same delegate, so SetCallback must
 * run before either happens.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace allatia.WPFViews
{
    public class View3DForm : Form
    {
        private View3D aView3D;
        private CallbackDelegate aCallBack;
        private System.ComponentModel.IContainer components;

        public View3DForm(RectangleF modelRect, List<Dictionary<string, object>> floorList, List<Dictionary<string, object>> riserList, List<Dictionary<string, object>> stairsList, List<Dictionary<string, object>> voidPolygonList)
        {
            InitializeComponent();
            System.Windows.Forms.Integration.ElementHost eh1 
                = new System.Windows.Forms.Integration.ElementHost();
            eh1.Size = new Size(610, 420);
            eh1.Location = new Point(45, 35);
            // Fill docking sizes the host to the client area, so it overrides the size and
            // location set just above.
            eh1.Dock = DockStyle.Fill;
            aView3D = new View3D(this, modelRect, floorList, riserList, stairsList, voidPolygonList);
            eh1.Child = aView3D;
            this.Controls.Add(eh1);
        }

        /// <summary>
        /// Subscribed in InitializeComponent; reports false and zero ids, since no element was
        /// chosen.
        /// </summary>
        public void view3DForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            aView3D = null;
            aCallBack("FormClosing", false, 0, 0, 0);
        }

        public void SetCallback(CallbackDelegate callback)
        {
            aCallBack = callback;
        }

        /// <summary>
        /// After notifying the owner, focus returns here.
        /// </summary>
        public void CallBack(bool backToDesignView, int riserId, int stairsId, int floorId)
        {
            aCallBack("Click", backToDesignView, riserId, stairsId, floorId);
            this.Focus();
            this.BringToFront();
        }

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // View3DForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(664, 462);
            this.Name = "View3DForm";
            this.Text = "View3DForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.view3DForm_FormClosing);
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Within this class, cmd is "Click" or "FormClosing".
        /// </summary>
        public delegate void CallbackDelegate(string cmd, bool backToDesignView, int riserId, int stairsId, int floorId);
    }
}
