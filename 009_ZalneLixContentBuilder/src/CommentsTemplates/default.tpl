<template>
  <maintemplate>&lt;div class="CBComments__MODULE_ID"&gt;[DATA]&lt;/div&gt;</maintemplate>
  <commentTemplate>&lt;div class="CBComment__MODULE_ID"&gt;&lt;b&gt;[CommentTitle]&lt;/b&gt; - [CommentAuthorName], [CommentDate]&lt;br /&gt;[CommentBody]&lt;/div&gt;</commentTemplate>
  <pageSize>10</pageSize>
  <pagingEnabled>True</pagingEnabled>
</template>
