using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.OleDb;

namespace EmapConverter
{
    partial class Form1
    {
        public Form1()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private OleDbConnection _oc;
        private OpenFileDialog openFileDialog1;
        private Label label1;
        private Button button1;
        private Button button2;

        private TextBox textBox1;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing && _oc != null) _oc.Dispose();
            base.Dispose(disposing);
        }




        private void InitializeComponent()
        {
            openFileDialog1 = new OpenFileDialog();
            label1 = new Label();
            button1 = new Button();
            button2 = new Button();
            textBox1 = new TextBox();
            this.SuspendLayout();
            // openFileDialog1
            openFileDialog1.FileName = "openFileDialog1";
            // label1
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(18, 68);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(79, 13);
            label1.TabIndex = 0;
            label1.Text = "Ingen DB Valgt";
            // button1
            button1.Enabled = false;
            button1.Location = new System.Drawing.Point(21, 114);
            button1.Name = "button1";
            button1.Size = new System.Drawing.Size(330, 23);
            button1.TabIndex = 1;
            button1.Text = "Konverter data";
            button1.UseVisualStyleBackColor = true;
            button1.Click += new System.EventHandler(this.button1_Click);
            // button2
            button2.Location = new System.Drawing.Point(21, 23);
            button2.Name = "button2";
            button2.Size = new System.Drawing.Size(330, 23);
            button2.TabIndex = 2;
            button2.Text = "Vælg eksisterende database (*.mdb)";
            button2.UseVisualStyleBackColor = true;
            button2.Click += new System.EventHandler(button2_Click);
            // textBox1
            textBox1.Enabled = false;
            textBox1.Location = new System.Drawing.Point(21, 164);
            textBox1.Multiline = true;
            textBox1.Name = "textBox1";
            textBox1.Size = new System.Drawing.Size(330, 51);
            textBox1.TabIndex = 3;
            // Form1
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(374, 238);
            this.Controls.Add(textBox1);
            this.Controls.Add(button2);
            this.Controls.Add(button1);
            this.Controls.Add(label1);
            this.Name = "Form1";
            this.Text = "Form1";
            this.Load += Form1_Load;
            this.ResumeLayout(false);
            this.PerformLayout();

        }


    }
}
