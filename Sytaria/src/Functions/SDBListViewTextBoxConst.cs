/*
 * A list-view cell editor that cleans and checks typed values for constant lines before storing
 * them. SetValue reads the line's variable type. Text values are stored unchanged. Other types
 * lose all spaces, and empty input clears the cell. Multiple-choice and numeric input is then
 * filtered down to allowed characters. Each type is matched against its own regular expression,
 * and a mismatch stores an empty string instead.
 */
using System;
using System.Windows.Forms;
using Sytaria.Study;
using SDBListView;

namespace Sytaria.Functions
{
    /// <summary>
    /// 类描述。支持常量的列表编辑
    /// </summary>
    public class SDBListViewTextBoxConst : SDBListViewTextBox
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public SDBListViewTextBoxConst()
        {
            // Swaps in an SDBTextBox built with this editor as its argument.
            m_textBox = new SDBTextBox(this);  
        }
        public override void SetValue(int line, int column, SDBListViewItemWrapper data, object value) //设置对应行、列的值
        {
            // Checks the editor's own m_data field, not the data argument; when it is null no cell
            // is written.
            if (m_data == null) //不合规范
                return;

            // A null value leaves the cell as it was, whereas blank input clears it.
            if (value == null)
                return;

            // The cast throws if value is not a string.
            string strNewValue = (string)value;

            // data.data is assumed to be an SDBConstLine; text values skip all trimming and
            // validation.
            if(((SDBConstLine)data.data).Type == EVariableType.TEXT)
            {
                data.SetValue(column, strNewValue);
                return;
            }

            strNewValue = strNewValue.Trim();//判断在修改后还有数值
            // Removes interior spaces too, so "1 2" becomes "12".
            strNewValue = strNewValue.Replace(" ", "");
            if (!(strNewValue.Length > 0))
            {
                data.SetValue(column, "");//无则删除其值
                return;
            }

            switch (((SDBConstLine)data.data).Type)
            {
                case EVariableType.MULTIPLE://多选题
                    {
                        #region
                        // One pass halves comma runs: "1,,,2" becomes "1,,2", which the pattern
                        // below then rejects.
                        strNewValue = strNewValue.Replace(",,", ",");
                        if ("" != strNewValue)
                        {
                            // Drops a single trailing comma, so "1,2," becomes "1,2".
                            if (strNewValue[strNewValue.Length - 1] == ',')
                                strNewValue = strNewValue.Remove(strNewValue.Length - 1, 1);
                        }

                        string strMultipleCodes = "";
                        for (int i = 0; i < strNewValue.Length; i++)
                        {
                            // Other characters are discarded, so "1a,2" becomes "1,2".
                            if (Char.IsDigit(strNewValue, i) || strNewValue[i].Equals(',') || strNewValue[i].Equals('-'))
                                strMultipleCodes += strNewValue[i].ToString();
                        }

                        //构造正则表达式
                        System.Text.RegularExpressions.Regex reg = new System.Text.RegularExpressions.Regex("^-?(\\d{1,3})?(,?-?(\\d{1,3}))*$");
                        //如果与正则表达式相符，用户输入正确
                        if (reg.IsMatch(strMultipleCodes))
                        {
                            // The stored value is the filtered string, not the raw input.
                            data.SetValue(column, strMultipleCodes);  //设置值
                        }
                        else//用户输入错误
                        {
                            data.SetValue(column, "");  //清空值
                        }
                        return; 
                        #endregion
                    }

                case EVariableType.BASE://基数变量
                // Base and single-choice share one rule: an optional leading minus then digits.
                // There is no filtering, so "12a" clears the cell.
                case EVariableType.SIMPLE://单选题
                    {
                        #region
                        //构造正则表达式
                        System.Text.RegularExpressions.Regex reg = new System.Text.RegularExpressions.Regex("^-?\\d*$");
                        //如果与正则表达式相符，用户输入正确
                        if (reg.IsMatch(strNewValue))
                        {
                            data.SetValue(column, strNewValue);  //设置值
                        }
                        else//用户输入错误
                        {
                            data.SetValue(column, "");  //清空值
                        }
                        return; 
                        #endregion
                    }

                case EVariableType.NUMERIC://数值变量
                    {
                        #region
                        string strNumbers = "";
                        // Accepts a comma as the decimal mark: "3,5" becomes "3.5".
                        strNewValue = strNewValue.Replace(",", ".");
                        for (int i = 0; i < strNewValue.Length; i++)
                        {
                            // A minus sign is dropped here, so "-2.5" is checked and stored as
                            // "2.5".
                            if (Char.IsDigit(strNewValue, i) || strNewValue[i].Equals('.'))
                                strNumbers += strNewValue[i].ToString();

                        }

                        //构造正则表达式
                        System.Text.RegularExpressions.Regex reg = new System.Text.RegularExpressions.Regex("^(-|0|((((0|[1-9]\\d*)\\.\\d+)|([1-9]\\d*))))$");
                        //如果与正则表达式相符，用户输入正确
                        if (reg.IsMatch(strNumbers))
                        {
                            // The pattern rejects leading zeros and extra points: "0.5" is kept,
                            // while "007" and "1.2.3" clear the cell.
                            data.SetValue(column, strNumbers);  //设置值
                        }
                        else//用户输入错误
                        {
                            data.SetValue(column, "");  //清空值
                        }
                        return; 
                        #endregion
                    }
            }
        }
    }
}
