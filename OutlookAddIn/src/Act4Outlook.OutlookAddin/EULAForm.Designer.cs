using System;
using System.Windows.Forms;

namespace Act4Outlook.OutlookAddin
{
partial class EULAForm
{
	private System.ComponentModel.IContainer components;
	private System.Windows.Forms.TextBox txtEula;
	private System.Windows.Forms.Button btnClose;

	protected override void Dispose ( bool disposing )
	{
		if ( disposing && components != null )
		{
			components . Dispose ( ) ;
		}
		base . Dispose ( disposing ) ;
	}

	private void InitializeComponent ( )
	{
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager ( typeof ( EULAForm ) ) ;
		txtEula = new System.Windows.Forms.TextBox ( ) ;
		btnClose = new System.Windows.Forms.Button ( ) ;
		SuspendLayout ( ) ;
		txtEula . Anchor = System . Windows . Forms . AnchorStyles . Top | System . Windows . Forms . AnchorStyles . Bottom | System . Windows . Forms . AnchorStyles . Left | System . Windows . Forms . AnchorStyles . Right ;
		txtEula . Location = new System . Drawing . Point ( 12 , 12 ) ;
		txtEula . Multiline = true ;
		txtEula . Name = "txtEula" ;
		txtEula . ReadOnly = true ;
		txtEula . ScrollBars = System . Windows . Forms . ScrollBars . Vertical ;
		txtEula . Size = new System . Drawing . Size ( 568 , 394 ) ;
		txtEula . TabIndex = 1 ;
		btnClose . Anchor = System . Windows . Forms . AnchorStyles . Bottom ;
		btnClose . Location = new System . Drawing . Point ( 242 , 419 ) ;
		btnClose . Name = "btnClose" ;
		btnClose . Size = new System . Drawing . Size ( 75 , 23 ) ;
		btnClose . TabIndex = 0 ;
		btnClose . Text = "Close" ;
		btnClose . UseVisualStyleBackColor = true ;
		btnClose . Click += new System . EventHandler ( btnClose_Click ) ;
		AutoScaleDimensions = new System . Drawing . SizeF ( 6F , 13F ) ;
		AutoScaleMode = System . Windows . Forms . AutoScaleMode . Font ;
		ClientSize = new System . Drawing . Size ( 592 , 454 ) ;
		Controls . Add ( btnClose ) ;
		Controls . Add ( txtEula ) ;
		Icon = ( System.Drawing.Icon ) resources . GetObject ( "$this.Icon" ) ;
		Name = "EULAForm" ;
		StartPosition = System . Windows . Forms . FormStartPosition . CenterParent ;
		Text = "End user License Agreement" ;
		Load += new System . EventHandler ( EULAForm_Load ) ;
		ResumeLayout ( false ) ;
		PerformLayout ( ) ;
	}
}
}
