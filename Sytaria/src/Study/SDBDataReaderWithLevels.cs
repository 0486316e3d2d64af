/*
 * Reads a line-based data file through the study's record types and file structure items, grouping
 * consecutive lines that share a top-level key into a tree of level nodes, then serves that group
 * one node per Read call. Each line's input values are stored as dumped variable data in tree
 * nodes. When the top-level key changes or input stops, TreeToBuffer flattens the tree in
 * preorder, ProcessAll runs the computed functions and drops filtered nodes, and RestoreVariables
 * loads each remaining node back into the study variables. The line that starts the next group is
 * pushed back so a later Read picks it up. Open must run before Read, and when caching is on each
 * served node is also appended as a record to the cache writer.
 */
using System;
using System.Collections;
using System.IO;
using Sytaria.Utils;
using Sytaria.Misc;

using Dravara;

namespace Sytaria.Study
{
  public class SDBDataReaderWithLevels:SDBDataReader
  {
    private   SDBStreamReader  m_reader;      // input script file reader
    private   BinaryWriter      m_cacheWriter;  // writer for the cache file
    private   SDBLevelsTreeNode m_root;

    /// <summary>
    /// Preorder list of the non-empty nodes of the current group, in the order ProcessAll computes
    /// them and Read serves them.
    /// </summary>
    private   ArrayList         m_data=new ArrayList();
    /// <summary>
    /// Key paths parallel to m_data, one ArrayList per buffered node; filled only when keys or
    /// cache are built, and removed together with their nodes so indices stay aligned.
    /// </summary>
    private   ArrayList         m_keys=new ArrayList();
    /// <summary>
    /// True while buffered nodes remain to be served, so Read hands them out before reading more
    /// lines.
    /// </summary>
    private   bool              m_flush;

    /// <summary>
    /// Next position in m_data for RestoreVariables; TreeToBuffer sets it back to 0.
    /// </summary>
    private   int               m_index;

    private   bool              m_filterByFormats;
    private   bool              m_ended;        // Read has served the last record

    private   ArrayList         m_matchedFS=new ArrayList();
    private   string            m_filename;

    public SDBDataReaderWithLevels(SDBStudy study,bool filterByFormats) : base(study)
    {
      this.m_filterByFormats=filterByFormats;
    }

    /// <summary>
    /// Returns false only when the stream reader cannot be created; a cache writer that is null or
    /// throws just turns cache building off, and reading goes on without it.
    /// </summary>
    override protected bool Open(string filename)
    { 
      m_filename=filename;

      m_flush=false;

      m_buildKeys=false;
      m_buildCache=m_study.UseCacheWhenPossible;
      m_useInMemoryCache=m_study.UseInMemoryCache;

      // Rank counters restart for each file; rankNF is then raised by every ResetContext.
      m_study.rank=0;
      m_study.rankNF=0;
      m_study.StopExecution=false;

      // Open SDB File
      try
      {
        m_reader=new  SDBStreamReader(filename);
        m_lineno=0;
      }
      catch (Exception ex)
      {
        Logger.Error("Failed to opend "+filename,ex);
        m_reader=null;
        return false;
      }  

      if (m_buildCache)
      {
        try
        {
          if (m_useInMemoryCache)
            m_cacheWriter=SDBCacheManager.GetInMemoryCacheWriter(m_study,filename);
          else
            m_cacheWriter=SDBCacheManager.GetCacheWriter(m_study,filename);
          if (m_cacheWriter==null)
            m_buildCache=false;
        }
        catch (Exception) 
        {
          m_buildCache=false;
        }
      }
      return true;
    }
		
    public override void Close()
    {
      m_reader.Close();
      if (m_cacheWriter!=null)
      {
        if (m_useInMemoryCache)
          SDBCacheManager.CloseInMemoryCache(m_cacheWriter,m_study,m_filename);
        else
          m_cacheWriter.Close();
        // A read left before the end (a canceled request) cached part of the data only.
        if (!m_ended)
          SDBCacheManager.ResetCache(m_study);
      }
    }
    
    /// <summary>
    /// Starts a new group: empties the buffers, makes a fresh root node and raises rankNF. Returns
    /// the new root so the caller keeps adding children under it.
    /// </summary>
    private SDBLevelsTreeNode ResetContext()
    {
      m_flush       = false;

      m_data.Clear();
      m_keys.Clear();

      m_root        = new SDBLevelsTreeNode(m_study,false);

      m_study.rankNF++;

      m_index       = 0;

      m_study.ClearDebugBuffers();

      return m_root;
    }

    /// <summary>
    /// Each call serves one node. While buffered nodes remain it restores the next one; otherwise
    /// it reads lines into a fresh tree until the top-level key changes, the line limit is reached,
    /// a stop is requested or the file ends. Returns false only when no unfiltered node is left.
    /// </summary>
    override public bool Read()
    {
      try
      {
        if (m_flush && m_index<m_data.Count)
        {
          RestoreVariables();
          // Stays true only while another node is left: with three buffered nodes, the next two
          // calls serve indices 1 and 2, then the flag drops and the following call reads new
          // lines.
          m_flush=m_index<m_data.Count;
          return true;
        }
        else
        {
          ResetContext();
          // The line counter is raised before each read, so the decrement after a push-back keeps
          // a line that is read twice counted once.
          while (!m_flush && m_lineno++<SDBSytariaLicense.maxLines() && !m_study.StopExecution
                 && (m_line=m_reader.ReadLine())!=null)
          {
            m_matchingRecordFound=false;
            m_matchedFS.Clear();
            
            // Clears every structure item's flag so that only items flagged during this line's
            // record-type checks are collected below.
            foreach (SDBFileStructureItem fsi in m_study.FileStructureItems)
              fsi.read=false;

            // Every record type is tested, so a line can match several; the read flag tells
            // ProcessInputs which ones matched.
            foreach (SDBRecordType rt in m_study.RecordTypes)
            {
              if (rt.Check(m_line))
                m_matchingRecordFound=rt.read=true;
              else
                rt.read=false;
            }

            if (m_matchingRecordFound)
            {
              foreach (SDBFileStructureItem fsi in m_study.FileStructureItems)
                if (fsi.read)
                  m_matchedFS.Add(fsi);
            }

            if (m_matchedFS.Count>0)
            {
              foreach (SDBFileStructureItem fsi in m_matchedFS)
              {
                // Each key descends one level from the root, so the node reached is where this
                // line's values belong.
                SDBLevelsTreeNode node=m_root;
                foreach (SDBFileStructureItem key in fsi.keys)
                {
                  string id=key.GetId(m_line);
                  if (key.parent==0)  // A key must match a record type having id key>0
                  {
                    // A null id or an id differing from the root's id closes the current group,
                    // but only once the tree holds data; an empty tree just takes the id.
                    if (id==null || !id.Equals(m_root.id))
                    {
                      if (!m_root.empty)
                      { 
                        // If any node survives filtering, the line is pushed back to open the next
                        // group on a later call, the first node is served now, and the break
                        // leaves the key loop.
                        TreeToBuffer(); 
                        // When every node was filtered out nothing is served: the tree restarts
                        // and this line's id becomes the new root id within the same Read call.
                        if (m_data.Count>0)
                        {
                          m_flush=true;
                          m_reader.PushBack(m_line); 
                          m_lineno--;
                          RestoreVariables();
                          break;
                        }
                        else
                          node=ResetContext();
                        // Ici on n'a pas pu represser la ligne trouvée
                        // il faut donc la prendre comme nouveau ID.
                        m_root.id=id;
                      }
                      else
                        m_root.id=id;
                    }
                  }
                  else
                  {
                    // Lower keys add a child one level below the key's index; a null id adds
                    // nothing and leaves node where it was.
                    if (id!=null)
                      node=node.AddChild(id,key.index+1);
                  }
                }
                // Carries the group break out of the structure-item loop; the while condition then
                // stops reading.
                if (m_flush) break;
                // An item with sub-records makes that many anonymous sibling nodes from the one
                // line, each read at its own offset.
                if (fsi.subRecordsNumber>0)
                {
                  for (int i=0;i<fsi.subRecordsNumber;i++)
                  {
                    SDBLevelsTreeNode child=node.AddChild(fsi.index+1);
                    ProcessInputs(child,i);
                  }
                }
                else
                {
                  // Without sub-records the item's own id is handled like a key: at the top level
                  // it may close the group, lower down it adds a child.
                  string id=fsi.GetId(m_line);
                  if (fsi.parent==0)  // A key must match a record type having id key>0
                  {
                    if (id==null || !id.Equals(m_root.id))
                    {
                      if (!m_root.empty)
                      {
                        // Same group break as for keys; here the break leaves the item loop
                        // directly, so the pushed-back line's inputs are not processed now.
                        TreeToBuffer(); 
                        if (m_data.Count>0)
                        {
                          m_flush=true;
                          m_reader.PushBack(m_line); 
                          m_lineno--;
                          RestoreVariables();
                          break;
                        }
                        else
                          node=ResetContext();
                        // Ici on n'a pas pu represser la ligne trouvée
                        // il faut donc la prendre comme nouveau ID.
                        m_root.id=id;
                      }
                      else
                        m_root.id=id;
                    }
                  }
                  else
                  {
                    if (id!=null)
                    {
                      node=node.AddChild(id,fsi.index+1);
                    }
                    else if (fsi.terminal)
                    {
                      // A terminal item without an id still gets its own anonymous child node.
                      node=node.AddChild(fsi.index+1);
                    }
                  }
                  
                  // Stores the line's values in the node reached, which stays the parent when no
                  // child was added.
                  ProcessInputs(node);
                }
              }
            }
          }
          // Reading stopped without a key change, so the last group is flattened and served the
          // same way.
          if (!m_flush)
          {
            TreeToBuffer();
            if (m_data.Count>0)
            {
              RestoreVariables();
              m_flush=true;
              return true;
            }
            else
            {
              // Nothing left to serve: variables are reset and m_ended tells Close the cache is
              // complete.
              ResetVariables();
              m_ended=true;
              return false;
            }
          }
          else
            return true;
        }
      }
      catch (Exception ex)
      {
        // Records the exception text in the study before passing the exception on.
        m_study.LogError(ex.ToString());
        throw ex;
      }
    }

    private void WriteSimpleVariableToCache(SDBVariable variable)
    {
      if (variable.NA)
        m_cacheWriter.Write(int.MinValue);
      else
        m_cacheWriter.Write((int)variable.currentValue[0]);
    }

    private void WriteNumericVariableToCache(SDBVariable variable)
    {
      if (variable.NA)
        m_cacheWriter.Write(double.NaN);
      else
        m_cacheWriter.Write((double)variable.currentValue[0]);
    }

    private void WriteTextVariableToCache(SDBVariable variable)
    {
      if (variable.NA)
        m_cacheWriter.Write("");
      else
        m_cacheWriter.Write(variable.currentValue[0] as string);
    }

    private void WriteBaseVariableToCache(SDBVariable variable)
    {
      if (variable.NA)
        m_cacheWriter.Write((byte)0);
      else
        m_cacheWriter.Write((byte)1);
    }

    /// <summary>
    /// NA writes only a zero count, the same bytes as an empty value list.
    /// </summary>
    private void WriteMultipleVariableToCache(SDBVariable variable)
    {
      if (variable.NA)
        m_cacheWriter.Write((int)0);
      else
      {
        m_cacheWriter.Write(variable.currentValue.Count);
        foreach (int v in variable.currentValue)
          m_cacheWriter.Write(v);
      }
    }

    /// <summary>
    /// Variables of dimension above 1 write each occurrence in turn. Otherwise the type picks the
    /// format: int with int.MinValue for NA, double with NaN for NA, string with empty for NA, a
    /// byte 0 or 1 for BASE, or a count followed by that many ints. Other types write nothing.
    /// </summary>
    private void WriteVariableToCache(SDBVariable variable)
    {
      if (variable.dimension>1)
      {
        foreach (SDBVariable sub in variable.occurences)
          WriteVariableToCache(sub);
      }
      else
      {
        switch (variable.type)
        {
          case EVariableType.SIMPLE:
            WriteSimpleVariableToCache(variable);
            break;

          case EVariableType.NUMERIC:
            WriteNumericVariableToCache(variable);
            break;

          case EVariableType.TEXT:
            WriteTextVariableToCache(variable);
            break;

          case EVariableType.BASE:
            WriteBaseVariableToCache(variable);
            break;

          case EVariableType.MULTIPLE:
            WriteMultipleVariableToCache(variable);
            break;
        }
      }
    }


    /// <summary>
    /// Serves m_data[m_index], which must be in range. When caching, it appends a record: level,
    /// IndexNF, the variables of that level plus level-0 ones in study order, then the key count
    /// and the keys with null written as empty.
    /// </summary>
    public void RestoreVariables()
    {
      SDBLevelsTreeNode node=(SDBLevelsTreeNode)m_data[m_index];
      int level=node.level;
      node.RestoreVariables();

      if (m_buildKeys)
        m_study.keys=(ArrayList)m_keys[m_index];

      if (m_buildCache)
      {
        m_cacheWriter.Write(node.level);
        m_cacheWriter.Write(node.IndexNF);
        foreach (SDBVariable v in m_study.variables)
        {
          if (v.level==level || v.level==0)
            WriteVariableToCache(v);
        }
        ArrayList keys=(ArrayList)m_keys[m_index];
        m_cacheWriter.Write(keys.Count);
        foreach (string key in keys)
        {
          if (key==null)
            m_cacheWriter.Write("");
          else
            m_cacheWriter.Write(key);
        }
      }

      // Format filtering and ApplyBase touch only variables of the served level or level 0;
      // ApplyBase also covers input variables of any level.
      if (m_filterByFormats)
      {
        foreach (SDBVariable v in m_study.variables)   
        {
          if (v.level==level || v.level==0)
            v.FilterByFormat();
        }
      }

      foreach (SDBVariable v in m_study.variables)   
      {
        if (v.run!=null)
        {
          if (v.level==level || v.level==0 || v.IsInputVariable)
            v.run.ApplyBase();
        }
      }
      m_index++;
    }
    public void ResetVariables()
    {
      m_study.ResetVariables();
      m_study.ClearDebugBuffers();
    }

    public void ResetVariables(int level)
    {
      m_study.ResetVariables(level);
    }

    /// <summary>
    /// Runs the phase-0 functions of the node's level on the current line, only for variables tied
    /// to a record type that matched, and stores each dump at the variable's study index. The
    /// position shifts the read offset: with subRecordsStep 20, sub-record 2 starts at 40. The node
    /// is marked non-empty even if no variable ran.
    /// </summary>
    private void ProcessInputs(SDBLevelsTreeNode node,int position)
    {
      int level=m_study.NQ=node.level;
      int i=0;
      foreach (SDBVariable v in m_study.variables)
      {
        if (v.run != null && v.run.isToRun(level, 0))
        {
          foreach (SDBRecordType rt in v.recordTypes)
          {
            if (rt.read)
            {
              v.run.Run(m_line,rt.subRecordsStep*position);
              node.variables[i]=v.Dump();
              break;
            }
          }
        }
        i++;
      }
      node.empty =false;
    }

    /// <summary>
    /// Same as the positioned overload with no offset, for a line holding a single record.
    /// </summary>
    private void ProcessInputs(SDBLevelsTreeNode node)
    {
      int level=m_study.NQ=node.level;
      int i=0;
      foreach (SDBVariable v in m_study.variables)
      {
        if (v.run != null && v.run.isToRun(level, 0))
        {
          foreach (SDBRecordType rt in v.recordTypes)
          {
            if (rt.read)
            {
              v.run.Run(m_line);
              node.variables[i]=v.Dump();
              break;
            }
          }
        }
        i++;
      }
      node.empty =false;
    }
    /// <summary>
    /// A variable defined at a shallower level is restored from the ancestor at its level, so a
    /// child node sees its parent's values; otherwise from the node itself. DumpVariable writes
    /// back through the same choice.
    /// </summary>
    private void RestoreVariable(int index,SDBLevelsTreeNode node)
    {
      SDBVariable v=(SDBVariable)m_study.variables[index];
      if (m_study.hasLevels && v.level>0 && node.level>v.level)
        v.Restore(node.GetAncestor(v.level).variables[index]);
      else
        v.Restore(node.variables[index]);
    }
    private void DumpVariable(int index,SDBLevelsTreeNode node)
    {
      SDBVariable v=(SDBVariable)m_study.variables[index];
      if (m_study.hasLevels && v.level>0 && node.level>v.level)
        v.Dump(node.GetAncestor(v.level).variables[index]);
      else
        v.Dump(node.variables[index]);
    }
    /// <summary>
    /// Computes the group variable by variable, then node by node: for variable k at a node,
    /// variables 0 to k-1 are restored, k is restored and run if it applies there in phase 1, then
    /// all are dumped back. RANK functions run only for nodes that pass filtering, and the last
    /// variable's pass visits every node so filtering is decided for all.
    /// </summary>
    private void ProcessAll()
    {
      int iCont=0;
      int iInde,i,iDelLevel;

      ArrayList rankVariables =new ArrayList();
      ArrayList filtredIndexes=new ArrayList();
      foreach (SDBVariable v in m_study.variables)
      {
        m_study.currentLine=0;

        // The function have to be in the list in order to allow the filter
        // to work correctly : filter do not need to be run.
        if (v.run!=null && v.run.type==Sytaria.Functions.EFunctionType.RANK)
          rankVariables.Add(v);                          // Add v to the RANK functions list

        iInde=0;
        foreach (SDBLevelsTreeNode temp in m_data)
        {
          // A counter whose function sits deeper than this node restarts here, e.g. a level-3
          // count starts over at each level-2 node.
          if (v.run!=null && v.IsCounterVariable && v.run.level > temp.level)
            v.run.Reset();
          if ((v.run!=null && v.run.isToRun(temp.level,1)) || iCont==(m_study.variables.Count-1))
          {
            // A count with level activity, i can skip depending on level
            //    s1.count.2.1.sequence();count()
            // s1
            //   s2 loop
            //     count()
            //     s3 loop
            //       count()
            //       s4 loop
            //         count()
            //         s5
            //           count()
            //           sequence()
            //          s6
            //            count()
            //            sequence()

            m_study.NQ=temp.level;

            for (i=0;i<iCont;i++)     // Restore all previous variables values
              RestoreVariable(i,temp);


            SDBVariableData data=temp.variables[iCont];  // Get and restore the current one

            v.Restore(data);

            if (v.run!=null && v.run.isToRun(temp.level,1) //  Run the function if it is necessary
                && v.run.type != Sytaria.Functions.EFunctionType.RANK)
            {
              v.run.Run();
            }


            {
              // Filtering is decided once per node: a filtered parent filters the child, and the
              // structure item at index level-1 can filter it too.
              if (iCont==(m_study.variables.Count-1))  // When all variables are ok
              {
                if (temp.parent!=null && temp.parent.filtred)
                  temp.filtred=true;

                // filter on levels up to the node level.

                temp.filtred |= ((SDBFileStructureItem)m_study.FileStructureItems[temp.level-1]).isFiltred();

                if (!(temp).filtred)
                {
                  // Only unfiltered level-1 nodes raise rank, so rank counts kept top-level
                  // records.
                  if (temp.level==1) 
                    m_study.rank++;

                  // For each rank we have to run rank function
                  foreach (SDBVariable vv in rankVariables) 
                  {
                    if (vv.run.isToRun(temp.level,1))
                      vv.run.Run();
                  }

                  // At the last iteration we have to test if the input has ended
                  if (m_line == null && m_data.IndexOf(temp) == m_data.Count - 1)
                  {
                    // At end of input, the last buffered node triggers the end script of the last
                    // variable when its function is a script.
                    Sytaria.Functions.SDBScript script = v.run as Sytaria.Functions.SDBScript;
                    if (script != null)
                      script.RunEndScript();
                  }
                }
                else
                {
                  filtredIndexes.Add(iInde); // the map to filtred variable has to be temp node order.
                  // This will allow to keep or not keys when they are removed.
                }
              }
            }


            for (i=0;i<iCont;i++)
              DumpVariable(i,temp);

            v.Dump(data);
          }
          // IndexNF keeps the node's position before filtered nodes are removed, and is later
          // written to the cache.
          temp.IndexNF=iInde++;
          m_study.currentLine=iInde;
        }
        iCont++;
      }

      // Removal runs from the highest index down so lower indices stay valid: with 1 and 3
      // filtered, 3 goes first, then 1.
      iDelLevel=filtredIndexes.Count-1;   // The list order 1 2 3 ... is the same as nodes order.

      // Filter on users conditions and select filter (not to write filtered data)
      while (iDelLevel>=0)
      {
        m_data.RemoveAt((int)filtredIndexes[iDelLevel]);
        if (m_buildKeys || m_buildCache)
          m_keys.RemoveAt((int) filtredIndexes[iDelLevel]);
        iDelLevel--;
      }
    }

    /// <summary>
    /// Flattens, computes and restarts serving at index 0; m_data can end up empty when every node
    /// is filtered.
    /// </summary>
    private void TreeToBuffer()
    {
      ArrayList key=new ArrayList();
      NodeToBuffer(m_root,key);
      ProcessAll();
      m_index=0;
    }
    /// <summary>
    /// Preorder walk using keys as a stack of ids: each node pushes its id (empty for autoId), a
    /// non-empty node stores a copy of the path, children follow, then the id is popped. Root A
    /// with child B gives the child [A, B]; empty nodes are not buffered but their ids stay in
    /// descendants' paths.
    /// </summary>
    private void NodeToBuffer(SDBLevelsTreeNode node,ArrayList keys)
    {
      if (!node.empty)
        m_data.Add(node);
      if (m_buildKeys || m_buildCache)
      {
        if (node.autoId)
          keys.Add("");
        else
          keys.Add(node.id);
        if (!node.empty)
          m_keys.Add(new ArrayList(keys));
      }
      foreach (SDBLevelsTreeNode child in node.children)
        NodeToBuffer(child,keys);
      if (m_buildKeys || m_buildCache)
        keys.RemoveAt(keys.Count-1);
    }
  }
}
