using System;
using System.Data;
using System.Windows.Forms;
using Mono.Data.Sqlite;
using DSKData;
using HXMS_DDSQL;

namespace Dsksetting
{
  /// <summary>
  /// Edits the rows of one base data table in a grid; Save and SaveStatus write them back.
  /// </summary>
  public class SettingWnd : UserControl
  {
    private DataGridView m_grid = new DataGridView();
    private Button m_btnSave = new Button();
    private Button m_btnAdd = new Button();
    private SqliteDataAdapter m_adapter;
    private DataTable m_table;

    public SettingWnd()
    {
      m_grid.Dock = DockStyle.Fill;
      // Rows are added by the Add button: under Mono the grid's own new row throws on Tab.
      m_grid.AllowUserToAddRows = false;
      m_btnAdd.Text = "新增";
      m_btnAdd.Dock = DockStyle.Bottom;
      m_btnAdd.Click += new EventHandler(btnAdd_Click);
      m_btnSave.Text = "保存";
      m_btnSave.Dock = DockStyle.Bottom;
      m_btnSave.Click += new EventHandler(btnSave_Click);
      this.Controls.Add(m_grid);
      this.Controls.Add(m_btnAdd);
      this.Controls.Add(m_btnSave);
    }

    public void InitItem(BaseData data)
    {
      m_adapter = new SqliteDataAdapter("SELECT * FROM " + data.strTable, DDsql.NewConnection());
      new SqliteCommandBuilder(m_adapter);
      Reload();
    }

    private void Reload()
    {
      m_table = new DataTable();
      m_adapter.Fill(m_table);
      m_grid.DataSource = m_table;
    }

    private void btnAdd_Click(object sender, EventArgs e)
    {
      m_table.Rows.Add(m_table.NewRow());
      m_grid.CurrentCell = m_grid.Rows[m_grid.Rows.Count - 1].Cells[1];
    }

    private void btnSave_Click(object sender, EventArgs e)
    {
      SaveStatus();
    }

    /// <summary>
    /// Writes added, changed and deleted rows, then reads the table again so new rows get their id.
    /// </summary>
    public void SaveStatus()
    {
      try
      {
        m_grid.EndEdit();
        this.BindingContext[m_table].EndCurrentEdit();
        m_adapter.Update(m_table);
        Reload();
      }
      catch (Exception ex)
      {
        Dsk_Error.Error.DoError_Show(ex);
      }
    }
  }
}
